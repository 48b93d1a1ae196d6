/*
 * One aggregated traffic entity for an interface and start time. It carries a boxed aggregation
 * key and byte and packet counters split into in and out, and into Tx and Rx. The in, out and
 * overall totals are read-only, while the Tx and Rx parts are settable.
 */
using System;

namespace ValteMex.Orion.NetFlow.Interfaces {
	public interface ITopXXEntity {
		long Interval { get;}
		DateTime StartTime { get;set;}
		int InterfaceID { get;set;}
		object AggregationKeyWrap { get;}
		long TotalInBytes { get;}
		long TotalInTxBytes { get;set;}
		long TotalInRxBytes { get;set;}
		long TotalOutBytes { get;}
		long TotalOutTxBytes {get;set;}
		long TotalOutRxBytes {get;set;}
		
		long TotalInPackets {get;}
		long TotalInTxPackets {get;set;}
		long TotalInRxPackets {get;set;}

		long TotalOutPackets {get;}
		long TotalOutTxPackets {get;set;}
		long TotalOutRxPackets {get;set;}

		long TotalBytes { get;}
		long TotalPackets {get;}
	}
}
