using System;
using System.Collections.Generic;

using ValteMex.Orion.NetFlow.AutoFlushing;


namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Per-node, per-interval cache of flow rows; each instance is counted in a static registry so
    /// GetOldestLiveInterval can report which intervals are still held.
    /// </summary>
    class CachedDetailsData
    {
        private static readonly Int32 FlowSize = ReceiverApp.FlowCacheInitialSize;

        //cached data can be removed only when all details are successfully persisted
        private static Dictionary<int, Dictionary<int, int>> _objectStates = new Dictionary<int, Dictionary<int, int>>();

        private readonly Int32 _nodeID;
        private readonly Int32 _interval;
        private readonly object _sync;
        private Dictionary<NetFlowDetailRow, NetFlowDetailRow> _data;

        /// <summary>
        /// ObjectReleased moves 1 to 0, so the finalizer, which acts only on 1, does not decrement
        /// after an explicit release.
        /// </summary>
        private volatile int _objectState = -1; // created=0, used=1, released=-1

        private void ObjectCreated()
        {
            lock (_objectStates)
            {
                Dictionary<int, int> detailsForNode;
                if (!_objectStates.TryGetValue(NodeID, out detailsForNode))
                {
                    detailsForNode = new Dictionary<int, int>();
                    _objectStates[NodeID] = detailsForNode;
                }

                // Counts instances per node and interval; two caches for node 5, interval 300 give
                // {5: {300: 2}}.
                if (!detailsForNode.ContainsKey(Interval))
                    detailsForNode.Add(Interval, 1);
                else
                    detailsForNode[Interval] = detailsForNode[Interval] + 1;

                // this indicates, that we got this object as created by constructor
                // so we can now release it
                _objectState = 1;
            }
        }

        public static void ObjectReleased(CachedDetailsData item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // object was already released, skipping
            if (item._objectState != 1)
                return;

            // object is being released, it was once created
            // so we can restore state
            if (item._objectState == 1)
                item._objectState = 0;

            lock (_objectStates)
            {
                Dictionary<int, int> detailsForNode;
                if (_objectStates.TryGetValue(item.NodeID, out detailsForNode))
                {
                    if (detailsForNode.ContainsKey(item.Interval))
                    {
                        // Removing the entry rather than keeping a zero count stops
                        // GetOldestLiveInterval from reporting an interval with no cache.
                        if (detailsForNode[item.Interval] == 1)
                            detailsForNode.Remove(item.Interval);
                        else
                            detailsForNode[item.Interval] = detailsForNode[item.Interval] - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the oldest interval for specified node, such a cache item exists and which may live.
        /// </summary>
        /// <param name="nodeid">Node.</param>
        /// <returns>Oldest interval for specified node or -1, when no specific may live longer.</returns>
        public static int GetOldestLiveInterval(int nodeid)
        {
            int interval = -1;
            lock (_objectStates)
            {
                Dictionary<int, int> detailsForNode;
                if (_objectStates.TryGetValue(nodeid, out detailsForNode))
                {
                    foreach (var pair in detailsForNode)
                    {
                        // -1 doubles as "none found"; the smallest key wins, so keys 600 and 300
                        // yield 300.
                        if ((interval == -1) || (pair.Key < interval))
                        {
                            interval = pair.Key;
                        }
                    }
                }
            }

            return interval;
        }

        public CachedDetailsData(Int32 nodeID, Int32 interval, Object sync)
        {
            _nodeID = nodeID;
            _interval = interval;
            _sync = sync;
            _data = new Dictionary<NetFlowDetailRow, NetFlowDetailRow>(FlowSize);

            // Registration must follow field assignment because it keys on NodeID and Interval.
            ObjectCreated();
        }

        ~CachedDetailsData()
        {
            // when object is gc'ed, it is volatile, so release it
            if (_objectState == 1)
                ObjectReleased(this);
        }

        public Object SyncRoot { get { return _sync; } }
        public Int32 NodeID { get { return _nodeID; } }
        public Int32 Interval { get { return _interval; } }

        public IDictionary<NetFlowDetailRow, NetFlowDetailRow> DetailsData
        {
            get { return _data; }
        }

        public Int32 Add(NetFlowDetailRow newRow)
        {
            var details = _data;

            NetFlowDetailRow currentRow;
            // The row is both key and value, so row equality decides a match; a stored row with 10
            // packets plus a match of 4 becomes 14, and the new row is dropped.
            if (details.TryGetValue(newRow, out currentRow))
            {
                currentRow.TotalPackets += newRow.TotalPackets;
                currentRow.TotalBytes += newRow.TotalBytes;
            }
            else
            {
                details.Add(newRow, newRow);
            }

            // Number of distinct rows, not packets or bytes.
            return details.Count;
        }

        public void Clear()
        {
            _data.Clear();
            _data = null;
        }
    }
}
