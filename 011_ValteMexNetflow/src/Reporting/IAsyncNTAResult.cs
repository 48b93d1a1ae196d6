/*
 * Extends the standard asynchronous result with cancellation and disposal state, and returns
 * ReportingDS data whole or narrowed by resource name and ids.
 */
using System;

namespace ValteMex.Netflow.Reporting
{
	public interface IAsyncNTAResult : IAsyncResult, IDisposable
	{
		ReportingDS GetData();

		ReportingDS GetData(string resourceName);

		ReportingDS GetData(string resourceName, System.Collections.ArrayList ids);

		void Cancel();

		bool IsCancelled { get; }

		bool IsDisposed { get; }

		bool IsProgressive { get; }

		TimePeriod Period { get; }
	}
}
