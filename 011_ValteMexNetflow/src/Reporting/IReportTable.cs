/*
 * A data-bindable list source that also carries byte and packet totals.
 */
using System.ComponentModel;

namespace ValteMex.Netflow.Reporting
{
	public interface IReportTable:IListSource
	{
		long TotalBytes { get;}
		long TotalPackets { get;}
	}
}
