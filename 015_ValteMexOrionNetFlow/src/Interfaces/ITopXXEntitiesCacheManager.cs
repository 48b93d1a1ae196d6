/*
 * Feeds per-node flow rows to registered aggregator collections; register and unregister return a
 * bool. It shuts down with an optional timeout, and its flushing and aggregation intervals are set
 * in minutes.
 */
using ValteMex.Orion.NetFlow.AutoFlushing;

namespace ValteMex.Orion.NetFlow.Interfaces {
	internal interface ITopXXEntitiesCacheManager {
		void AddData(int nodeId, System.Collections.Generic.IEnumerable<NetFlowDetailRow> data);
		bool RegisterAggregator(ITopXXEntityCollection aggregatorCollection);
		bool UnRegisterAggregator(ITopXXEntityCollection aggregatorCollection);
		void ShutDown();
		void ShutDown(System.TimeSpan timeout);
		int FlushingMinuteInterval{set;}
		int AggingMinuteInterval {set;}
	}
}
