/*
 * This is a read-only view of one flow record: endpoints as text, long and double, ports,
 * interface indexes, protocol, ToS byte, octet and packet counts, and the reporting device.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IFlowPDU
	{
		string DestinationIPAddress { get; }
		double DestinationIPAddressToDouble { get; }
		long DestinationIPAddressToLong { get; }
		int DestinationPort { get; }
		int InputIfIndex { get; }
		byte IPProtocolType { get; }
		long NumberOfLayer3Octets { get; }
		long NumberOfPackets { get; }
		int OutputIfIndex { get; }
		long ReportingIP { get; }
		string SourceIPAddress { get; }
		double SourceIPAddressToDouble { get; }
		long SourceIPAddressToLong { get; }
		int SourcePort { get; }
		byte TOS { get; }
	}
}
