/*
 * Settings for top-entity processing: flushing and aggregation intervals in minutes, how many
 * entities to add, the flushing algorithm, bucket aging in seconds, and thread count.
 */
using ValteMex.Orion.NetFlow.TopXXProcessing;

namespace ValteMex.Orion.NetFlow.Interfaces {
    /// <summary>
    /// Summary description for ITopXXSettings.
    /// </summary>
    public interface ITopXXSettings {
        int FlushingIntervalInMinutes { get; }
        int AggregationIntervalInMinutes { get; }
        int TopCountOfEntitiesToAdd { get; }
        FlushingAlgorithm FlushingAlgorithm { get; }
        int TopTalkersBucketAggingInSeconds { get; }
        int CalculatingThreadsCount { get; }
    }
}
