/*
 * This is a parsed flow export packet exposing its header fields and its records, which can be
 * reached by index through GetPDU or by enumeration.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
	internal interface IFlowPacket : IEnumerable<IFlowPDU>
	{
		long FlowSequence { get; }
		IFlowPDU GetPDU(int PDUNumber);
		int PacketSize { get; }
		DateTime PacketTimeStamp { get; }
		int PDURecordCount { get; }
		long ReportingIP { get; }
		string ReportingIPAsString { get; }
		long SysUpTime { get; }
		int Version { get; }
	}
}
