/*
 * An enumerable aggregator of top entities. It takes per-node flow rows, optionally with a top
 * count, and extracts entities either with its defaults or by top count, aggregation minute
 * interval and flushing algorithm. It converts aggregation keys to database columns and exposes
 * the table, key column and aggregator names. Its intervals, top count and algorithm are settable,
 * and the last statistics update time can be read and set.
 */
using System.Collections.Generic;
using ValteMex.NPM.Common.Models.NetFlowTrafficAnalysis;
using ValteMex.NPM.Common.Models.NetPerfMon;
using ValteMex.Orion.NetFlow.AutoFlushing;
using ValteMex.Orion.NetFlow.TopXXProcessing;

namespace ValteMex.Orion.NetFlow.Interfaces {
	internal interface ITopXXEntityCollection: IEnumerable<ITopXXEntity> {
		void AddData(int nodeId, IEnumerable<NetFlowDetailRow> data, int topCount);
		void AddData(int nodeId, IEnumerable<NetFlowDetailRow> data);
		IEnumerable<ITopXXEntity> ExtractTopXXEntities(int topToFlush, int aggingMinuteInterval, FlushingAlgorithm flushingAlgorithm);
		IEnumerable<ITopXXEntity> ExtractTopXXEntities();
		object[] ConvertAggregationKeyToDBColumns(object aggregationKey);
		int AggingMinuteInterval{set; }
		int FlushingMinuteInterval{set; }
		int TopToAdd{set; }
		string [] AggregationKeyNames { get; }
		string TableName { get;}
		System.DateTime LatestDbStatsUpdate {get;set;}
		string AggregatorName { get;}
		FlushingAlgorithm FlushingAlgorithm {set;}
		bool HasAlternatingAggregatingKey { get;}
	}
}
