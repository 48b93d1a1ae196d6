/*
 * A named, keyed report row that carries total byte and packet counts.
 */
namespace ValteMex.Netflow.Reporting
{
	public interface IReportRow
	{
		string Name { get;}
		object Key { get;}
		long TotalBytes { get;}
		long TotalPackets { get;}

	}
}
