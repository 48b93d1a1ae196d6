using System;
using ValteMex.Netflow.Reporting.Common;

namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>A web report loading in the background; its data is taken in parts as it arrives.</summary>
    public interface IAsyncNTAResult : IDisposable
    {
        /// <summary>The data loaded since the last call, or null when there is none.</summary>
        ReportingDS GetAndEraseData();
        void Cancel();
        bool IsCancelled { get; }
        bool IsCompleted { get; }
        bool IsDisposed { get; }
        /// <summary>The interval loaded last (0 until the first detail batch).</summary>
        int Interval { get; }
    }
}
