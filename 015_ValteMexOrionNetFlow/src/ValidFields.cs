using System;

namespace ValteMex.Orion.NetFlow
{
	/// <summary>
	/// An enumeration representing the set of valid NetFlow Packet fields.
	/// This was defined to assist us when stored procedures are modified to map back to the
	/// definition of a Packet.
	/// </summary>
	[Flags]
	public enum ValidFields
	{
		/// <summary>
		/// Indicates the ReportingIPAddress.
		/// </summary>
		ReportingIPAddress = 1,

		/// <summary>
		/// Indicates the SourceIPAddress.
		/// </summary>
		SourceIPAddress = 2,

		/// <summary>
		/// Indicates the DestinationIPAddress.
		/// </summary>
		DestinationIPAddress = 4,

		/// <summary>
		/// Indicates the NextHopIPAddress.
		/// </summary>
		NextHopIPAddress = 8,

		/// <summary>
		/// Indicates the InputInterfaceIndex.
		/// </summary>
		InputIfIndex = 16,

		/// <summary>
		/// Indicates the OutputInterfaceIndex.
		/// </summary>
		OutputIfIndex = 32,

		/// <summary>
		/// Indicates the SourcePort of the Flow.
		/// </summary>
		SourcePort = 64,

		/// <summary>
		/// Indicates the DestinationPort of the Flow.
		/// </summary>
		DestinationPort = 128,

		/// <summary>
		/// Indicates the IPProtocol of the Flow.
		/// </summary>
		IPProtocolType = 256,

		/// <summary>
		/// Indicates the TOS of the Flow.
		/// </summary>
		TOS = 512,

		/// <summary>
		/// Indicates the TCPFlags of the Flow.
		/// </summary>
		TCPFlags = 1024,

		/// <summary>
		/// Indicates the SourceAS of the Flow.
		/// </summary>
		SourceAS = 2048,

		/// <summary>
		/// Indicates the DestinationAS of the Flow.
		/// </summary>
		DestinAS = 4096,

		/// <summary>
		/// Indicates the SourceAddressMask of the Flow.
		/// </summary>
		SourceAddrMask = 8192,

		/// <summary>
		/// Indicates the DestinationAddressMask of the Flow.
		/// </summary>
		DestinAddrMask = 16384
	}
}
