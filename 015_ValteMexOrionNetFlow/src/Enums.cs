/*
 * These enumerations cover address families, sampled-flow record and sample type codes, header
 * protocols, flow field identifiers, service commands, socket errors and summary periods. Wherever
 * a member is cast to or from a raw number, its explicit value decides the meaning, so renumbering
 * a member changes behaviour.
 */
namespace ValteMex.Orion.NetFlow
{
	public enum AddressType
	{
		UNKNOWN = 0,
		IP_V4 = 1,
		IP_V6 = 2,
	}

	internal enum DNSFunction
	{
		Refresh = 0,
		Scan = 1,
		Check = 2,
	}

	public enum FlowRecordType
	{
		SFLFLOW_HEADER = 1,
		SFLFLOW_ETHERNET = 2,
		SFLFLOW_IPV4 = 3,
		SFLFLOW_IPV6 = 4,
		SFLFLOW_EX_SWITCH = 1001,
		SFLFLOW_EX_ROUTER = 1002,
		SFLFLOW_EX_GATEWAY = 1003,
		SFLFLOW_EX_USER = 1004,
		SFLFLOW_EX_URL = 1005,
		SFLFLOW_EX_MPLS = 1006,
		SFLFLOW_EX_NAT = 1007,
		SFLFLOW_EX_MPLS_TUNNEL = 1008,
		SFLFLOW_EX_MPLS_VC = 1009,
		SFLFLOW_EX_MPLS_FTN = 1010,
		SFLFLOW_EX_MPLS_LDP_FEC = 1011,
		SFLFLOW_EX_VLAN_TUNNEL = 1012,
	}

	/// <summary>
	/// IPFIXElementID and V9TemplateField carry identical numbers, so a ushort field ID maps to the
	/// same member name in both; for example, 8 is SourceAddress in each.
	/// </summary>
	internal enum IPFIXElementID : ushort
	{
		Bytes = 1,
		Packets = 2,
		Protocol = 4,
		ToS = 5,
		SourcePort = 7,
		SourceAddress = 8,
		InterfaceRx = 10,
		DestPort = 11,
		DestAddress = 12,
		InterfaceTx = 14,
	}

	/// <summary>
	/// The members are numbered 0 and 1, not 5 and 7, so casting a raw version number to this enum
	/// does not give the matching member.
	/// </summary>
	public enum NetFlowVersion
	{
		Version5 = 0,
		Version7 = 1,
	}

	internal enum ProtocolNumbers
	{
		TCP = 6,
		UDP = 17,
	}

	public enum SFLHeader_protocol
	{
		SFLHEADER_ETHERNET_ISO8023 = 1,
		SFLHEADER_ISO88024_TOKENBUS = 2,
		SFLHEADER_ISO88025_TOKENRING = 3,
		SFLHEADER_FDDI = 4,
		SFLHEADER_FRAME_RELAY = 5,
		SFLHEADER_X25 = 6,
		SFLHEADER_PPP = 7,
		SFLHEADER_SMDS = 8,
		SFLHEADER_AAL5 = 9,
		SFLHEADER_AAL5_IP = 10,
		SFLHEADER_IPv4 = 11,
		SFLHEADER_IPv6 = 12,
		SFLHEADER_MPLS = 13,
	}

	public enum SampleType
	{
		SFLFLOW_SAMPLE = 1,
		SFLCOUNTERS_SAMPLE = 2,
		SFLFLOW_SAMPLE_EXPANDED = 3,
		SFLCOUNTERS_SAMPLE_EXPANDED = 4,
	}

	/// <summary>
	/// The values 128 to 130 fall within the 128 to 255 range that the Windows service control
	/// manager allows for custom service commands.
	/// </summary>
	internal enum ServiceCommands
	{
		StopWorkers = 128,
		RestartWorkers = 129,
		CheckWorkers = 130,
	}

	/// <summary>
	/// These match the Winsock error numbers WSAEALREADY, WSAEMSGSIZE, WSAEPROTONOSUPPORT and
	/// WSAESHUTDOWN, as reported by SocketException.ErrorCode.
	/// </summary>
	internal enum SocketErrorCodes
	{
		AlreadyInProgress = 10037,
		MessageSize = 10040,
		ProtocolNotSupported = 10043,
		SocketShutdown = 10058,
	}

	internal enum SpecialValues
	{
		RandomHigh = 0,
		NotMonitored = -1,
	}

	internal enum SummaryType
	{
		Hourly = 0,
		Daily = 1,
	}

	internal enum V9TemplateField : ushort
	{
		Bytes = 1,
		Packets = 2,
		Protocol = 4,
		ToS = 5,
		SourcePort = 7,
		SourceAddress = 8,
		InterfaceRx = 10,
		DestPort = 11,
		DestAddress = 12,
		InterfaceTx = 14,
	}
}
