/*
 * Answers node-to-engine lookups and the CBQoS node list from one database snapshot, reloading it
 * first when it is older than the refresh interval. Both public methods lock the same object and
 * refresh inside it, so the two collections always come from one query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The nodes with enabled flow sources, read from the database again once the refresh interval
    /// has passed: each node's engine and whether one of its sources has CBQoS enabled.
    /// </summary>
    internal class MonitoredNodeCache : IMonitoredNodeCache
    {
        /// <summary>
        /// One row per node; MAX over the cast flag is 1 when any of its enabled sources has CBQoS,
        /// e.g. sources with 0 and 1 give 1.
        /// </summary>
        private const string Query = @"SELECT n.NodeID, n.EngineID, MAX(CAST(s.cbQoSEnabled AS int))
FROM Nodes n
JOIN Interfaces i ON i.NodeID = n.NodeID
JOIN NetFlowSources s ON s.InterfaceID = i.InterfaceID
WHERE s.Enabled = 1
GROUP BY n.NodeID, n.EngineID";

        private readonly TimeSpan _refreshInterval;
        private readonly object _lock = new object();
        private Dictionary<int, int> _engines = new Dictionary<int, int>();
        private List<int> _cbqosNodes = new List<int>();
        /// <summary>
        /// MinValue makes the first call of either method load, since any elapsed time exceeds the
        /// interval.
        /// </summary>
        private DateTime _loaded = DateTime.MinValue;

        public MonitoredNodeCache(TimeSpan refreshInterval)
        {
            _refreshInterval = refreshInterval;
        }

        public IEnumerable<int> GetAllCbqosMonitoredNodeIds()
        {
            lock (_lock)
            {
                RefreshIfOld();
                return _cbqosNodes.ToArray();
            }
        }

        public bool TryGetNodeEngineID(int nodeId, out int engineId)
        {
            lock (_lock)
            {
                RefreshIfOld();
                return _engines.TryGetValue(nodeId, out engineId);
            }
        }

        private void RefreshIfOld()
        {
            if (DateTime.Now - _loaded < _refreshInterval)
                return;
            var engines = new Dictionary<int, int>();
            var cbqosNodes = new List<int>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand(Query))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    engines[reader.GetInt32(0)] = reader.GetInt32(1);
                    if (DatabaseFunctions.GetInt32(reader, 2) == 1)
                        cbqosNodes.Add(reader.GetInt32(0));
                }
            }
            // The new collections replace the old only after the reader finishes; if the query
            // throws, the old data and _loaded stay, so the next call tries again.
            _engines = engines;
            _cbqosNodes = cbqosNodes;
            _loaded = DateTime.Now;
        }
    }
}
