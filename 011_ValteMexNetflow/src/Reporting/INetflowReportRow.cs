/*
 * A report row read by column name, with its byte and packet totals.
 */
namespace ValteMex.Netflow.Reporting
{
	public interface INetflowReportRow
	{
		object GetValue(string Name);
		object this[string name] {get;}
		long TotalBytes { get;}
		long TotalPackets { get;}
	}
}
