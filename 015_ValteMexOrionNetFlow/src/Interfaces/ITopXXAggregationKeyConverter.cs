/*
 * Maps a flow detail row to an aggregation key of type T, and optionally to an alternate key. It
 * converts keys to database column values and decides which flows count. It also names the table,
 * key columns and aggregator, and gives how many top entities to flush.
 */
namespace ValteMex.Orion.NetFlow.Interfaces {
	internal interface ITopXXAggregationKeyConverter<T> {
		T GetAggregationKey(ValteMex.Orion.NetFlow.AutoFlushing.NetFlowDetailRow flow);
		T GetAlternateAggregationKey(ValteMex.Orion.NetFlow.AutoFlushing.NetFlowDetailRow flow);

		object[] GetDatabaseAggregationKey(object aggregationKey);
		
		bool IsFlowAccountable(ValteMex.Orion.NetFlow.AutoFlushing.NetFlowDetailRow flow);
		bool HasAlternatingKey { get; }
		string [] AggregationKeyNames { get;}
		string TableName { get; }
		string AggregatorName{get;}
		int TopEntitiesToFlush{get;}
	}
}
