/*
 * Gathers the processors' flushed caches in an auto-flushing queue, whose Flush handler passes
 * each batch to Store one item at a time. Store creates a detail table the first time this
 * instance sees its node and interval, then inserts the cache's rows.
 */
using System;
using System.Collections.Generic;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Orion.NetFlow.AutoFlushing;
using ValteMex.Orion.NetFlow.PropertyAccessors;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Queues the flushed caches of the processors and stores each in the detail table of its node
    /// and interval (created on its first use by this process); a cache is released once stored.
    /// </summary>
    internal class CachedDetailsDataWriter
    {
        private static readonly Log _log = new Log();

        private readonly INetFlowDetailDAL _dal;
        private readonly AutoFlushingList<CachedDetailsData> _queue;
        private readonly HashSet<long> _tables = new HashSet<long>();

        public CachedDetailsDataWriter(INetFlowDetailDAL dal)
        {
            _dal = dal;
            _queue = new AutoFlushingList<CachedDetailsData>(TimeSpan.FromSeconds(15), 10, "Cached Data Queue Length");
            _queue.Flush += items => items.ForEach(Store);
        }

        /// <summary>Queues a cache (the processors' FlushDelegate).</summary>
        public void Add(CachedDetailsData data)
        {
            _queue.Add(data);
        }

        public void Flush()
        {
            _queue.ForceFlush();
        }

        public void Store(CachedDetailsData data)
        {
            try
            {
                // An empty cache returns early, but the finally block still releases and clears
                // it.
                if (data.DetailsData.Count == 0)
                    return;
                // Packs NodeID into the high 32 bits and Interval into the low 32 bits: node 3 and
                // interval 5 give 0x0000000300000005. The uint cast keeps a negative interval from
                // overwriting the node bits.
                long table = ((long)data.NodeID << 32) | (uint)data.Interval;
                if (!_tables.Contains(table))
                {
                    _dal.CreateDetailTable(data.NodeID, data.Interval);
                    // Recorded only after creation succeeds, so a failed creation is tried again
                    // on the next store.
                    _tables.Add(table);
                }
                using (var reader = new EnumerableDataReader<NetFlowDetailRow>(NetFlowDetailRowPropertyAccessor.Default, data.DetailsData.Keys))
                    _dal.InsertFlows(data.NodeID, data.Interval, reader);
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the rest of the flushed batch is still
                // stored.
                _log.Error(string.Format("Flows of node {0}, interval {1} were not stored.", data.NodeID, data.Interval), ex);
            }
            finally
            {
                CachedDetailsData.ObjectReleased(data);
                data.Clear();
            }
        }
    }
}
