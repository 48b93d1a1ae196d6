/*
 * Resolves a node's interface index to a NodeInterfaceID, querying the database only on the first
 * lookup of each node and index pair and caching the result, null included. Entries stay until
 * CleanupInterfaceIDExpired drops those past their expiry, so database changes are seen only after
 * that. It then reports each expired unmanaged entry with its hit count through
 * UnmanagedNodeInterfaceWarning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Interfaces of the flow sources by node and interface index, read from Interfaces and
    /// NetFlowSources on first use. A managed interface that is no enabled flow source gets
    /// SpecialValues.NotMonitored; an index the node does not have is unmanaged (null).
    /// </summary>
    internal class NodeInterfaceCache : INodeInterfaceCache
    {
        /// <summary>
        /// The CASE gives 1 only for an enabled source; an interface with no source row or a
        /// disabled one gives 0 and becomes NotMonitored.
        /// </summary>
        private const string Query = @"SELECT i.InterfaceID, i.InterfaceName, CASE WHEN s.Enabled = 1 THEN 1 ELSE 0 END
            FROM Interfaces i LEFT JOIN NetFlowSources s ON s.InterfaceID = i.InterfaceID
            WHERE i.NodeID = @NodeID AND i.InterfaceIndex = @InterfaceIndex";

        private class Entry
        {
            public NodeInterfaceID Interface;
            public DateTime Loaded;
            /// <summary>
            /// Lookups of this entry since it was loaded; reported when an unmanaged entry expires.
            /// </summary>
            public int Hits;
        }

        private readonly Dictionary<long, Entry> _entries = new Dictionary<long, Entry>();

        public event EventHandler<UnmanagedNodeInterfaceWarningEventArgs> UnmanagedNodeInterfaceWarning;

        public NodeInterfaceID FindNodeInterface(int nodeID, int interfaceIndex, string nodeIPAddress)
        {
            // The node goes in the high 32 bits and the index in the low; the uint cast stops a
            // negative index from sign-extending over the node bits. Node 3, index 5 gives
            // 0x0000000300000005.
            long key = ((long)nodeID << 32) | (uint)interfaceIndex;
            Entry entry;
            lock (_entries)
            {
                if (!_entries.TryGetValue(key, out entry))
                {
                    // The database query runs while holding the lock, so concurrent misses wait
                    // rather than load the same key twice; a null result is stored too, so an
                    // unmanaged index is not queried again until it expires.
                    entry = new Entry { Interface = Load(nodeID, interfaceIndex, nodeIPAddress), Loaded = DateTime.Now };
                    _entries[key] = entry;
                }
                entry.Hits++;
            }
            return entry.Interface;
        }

        private static NodeInterfaceID Load(int nodeID, int interfaceIndex, string nodeIPAddress)
        {
            using (var cmd = SqlHelper.GetTextCommand(Query))
            {
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeID;
                cmd.Parameters.Add("@InterfaceIndex", SqlDbType.Int).Value = interfaceIndex;
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    if (!reader.Read())
                        return null;
                    return new NodeInterfaceID
                    {
                        NodeId = nodeID,
                        InterfaceIndex = interfaceIndex,
                        IPAddress = nodeIPAddress,
                        InterfaceName = DatabaseFunctions.GetString(reader, 1),
                        InterfaceId = DatabaseFunctions.GetInt32(reader, 2) == 1 ? DatabaseFunctions.GetInt32(reader, 0) : (int)SpecialValues.NotMonitored,
                    };
                }
            }
        }

        /// <summary>
        /// Forgets entries older than their expiry, so changes in the database are read again; each
        /// expired unmanaged interface is reported with the number of flows that named it.
        /// </summary>
        public void CleanupInterfaceIDExpired(TimeSpan nodeInterfaceIDCacheExpireTimeMinutes, TimeSpan nodeInterfaceIDCacheExpireTimeMinutesUnManaged)
        {
            var expired = new List<KeyValuePair<long, Entry>>();
            lock (_entries)
            {
                foreach (var pair in _entries)
                {
                    TimeSpan age = DateTime.Now - pair.Value.Loaded;
                    if (age > (pair.Value.Interface == null ? nodeInterfaceIDCacheExpireTimeMinutesUnManaged : nodeInterfaceIDCacheExpireTimeMinutes))
                        expired.Add(pair);
                }
                foreach (var pair in expired)
                    _entries.Remove(pair.Key);
            }

            // Events are raised after the lock is released, so handlers cannot block lookups.
            foreach (var pair in expired)
            {
                if (pair.Value.Interface == null && UnmanagedNodeInterfaceWarning != null)
                {
                    // The key is unpacked: the shift gives the node, the int cast the low 32 bits,
                    // restoring a negative index too.
                    var unmanaged = new NodeInterfaceID { NodeId = (int)(pair.Key >> 32), InterfaceIndex = (int)pair.Key, InterfaceId = 0 };
                    UnmanagedNodeInterfaceWarning(this, new UnmanagedNodeInterfaceWarningEventArgs(unmanaged, pair.Value.Hits));
                }
            }
        }
    }
}
