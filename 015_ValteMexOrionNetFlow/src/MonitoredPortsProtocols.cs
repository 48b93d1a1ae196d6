/*
 * Loads the PortsProtocols table into a map from port ID to its protocol IDs and keeps an
 * in-memory copy that answers whether a protocol on a port is monitored.
 * MonitoredPortsProtocolsCache pulls the map through the injected DAL, swaps it in under a lock,
 * and stores a last-update timestamp read through FlowEnginesDAL for this host. Refresh compares
 * that stored timestamp with the current database value and reloads only when the database one is
 * newer. Repeated Refresh calls therefore cost one timestamp query each unless the data has
 * changed.
 */
namespace ValteMex.Orion.NetFlow
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using ValteMex.Orion.Common;

    #region NetFlow_2.1
    internal class MonitoredPortsProtocolsDAL : IMonitoredPortsProtocolsDAL
    {
        /// <summary>
        /// Groups rows by PortId, so rows (80,6), (80,17), (443,6) yield {80: [6, 17], 443: [6]}.
        /// Duplicate rows add the same protocol ID twice, and an empty table gives an empty map.
        /// </summary>
        public Dictionary<int, List<int>> EnumeratePortsProtocols()
        {
            var portsProtocols = new Dictionary<int, List<int>>();
            string sql = @"SELECT PortId, ProtocolId From PortsProtocols";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {

                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        var portId = DatabaseFunctions.GetInt32(reader, 0);
                        var protocolId = DatabaseFunctions.GetInt32(reader, 1);
                        List<int> protocolList;
                        if (!portsProtocols.TryGetValue(portId, out protocolList)) //there are no monitored protocols on monitored ports
                        {
                            if (protocolList == null)
                            {
                                // This is the first row seen for this port, so a new list is
                                // started; later rows for the same port append to it in the else
                                // branch.
                                protocolList = new List<int>();
                            }
                            protocolList.Add(protocolId);
                            portsProtocols.Add(portId, protocolList);
                        }
                        else
                        {
                            protocolList.Add(protocolId);
                            portsProtocols[portId] = protocolList;
                        }
                    }
                }
            }
            return portsProtocols;
        }
    }

    interface IMonitoredPortsProtocolsDAL
    {
        Dictionary<int, List<int>> EnumeratePortsProtocols();
    }

    interface IMonitoredPortsProtocolsCache
    {
        bool IsProtocolForPortMonitored(int portId, int protocolId);
        void Load();
        void Refresh();
    }

    class MonitoredPortsProtocolsCache : IMonitoredPortsProtocolsCache
    {
        /// <summary>
        /// Timestamp of the data currently held in the map. Refresh compares it with the database
        /// value to decide whether to reload.
        /// </summary>
        DateTime lastMonitoredPortsProtocolsUpdate;

        private Dictionary<int, List<int>> portsprotocols = new Dictionary<int, List<int>>();
        private IMonitoredPortsProtocolsDAL portsprotocolsDAL;

        public MonitoredPortsProtocolsCache(IMonitoredPortsProtocolsDAL portsprotocolsDAL)
        {
            if (portsprotocolsDAL == null)
            {
                throw new ArgumentNullException("monitoredPortsProtocolDAL");
            }

            this.portsprotocolsDAL = portsprotocolsDAL;

            // Loading here lets the cache answer lookups as soon as it is constructed. The
            // timestamp read afterwards becomes the baseline that Refresh compares against.
            Load();

            lastMonitoredPortsProtocolsUpdate = ReadLastMonitoredPortsProtocolsUpdate();
        }

        /// <summary>
        /// Returns true when the port's list holds protocolId or -1, and -1 matches any protocol.
        /// For example, port 80 with [-1] matches protocol 17, while a port with no entry returns
        /// false.
        /// </summary>
        public bool IsProtocolForPortMonitored(int portId, int protocolId)
        {
            lock (portsprotocols)
            {
                List<int> protocollist = new List<int>();
                if (!portsprotocols.TryGetValue(portId, out protocollist))
                {
                    return false;
                }

                foreach (int protocol in protocollist)
                {
                    if (protocol == protocolId || protocol == -1)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void Load()
        {
            // The database query runs before the lock is taken, so lookups are not held up while
            // it runs. Only the reference swap happens under the lock.
            var newContents = portsprotocolsDAL.EnumeratePortsProtocols();
            lock (portsprotocols)
            {
                portsprotocols = newContents;
            }
        }

        public void Refresh()
        {
            DateTime lastUpdate = ReadLastMonitoredPortsProtocolsUpdate();

            // The reload happens only for a strictly newer timestamp; an equal one leaves the
            // current map in place.
            if (lastMonitoredPortsProtocolsUpdate < lastUpdate)
            {
                Load();
                lastMonitoredPortsProtocolsUpdate = lastUpdate;
            }
        }

        /// <summary>
        /// Reads this host's last update time and repairs the record when needed. A MinValue result
        /// triggers an update call and a reread, and a missing engine entry triggers an insert for
        /// the host and a reread. If the reread still gives MinValue, an ApplicationException is
        /// thrown and leaves the constructor or Refresh.
        /// </summary>
        private static DateTime ReadLastMonitoredPortsProtocolsUpdate()
        {
            DateTime lastUpdate;
            try
            {
                lastUpdate = FlowEnginesDAL.LastPortsProtocolsUpdate(AppContext.HostName);

                if (lastUpdate == DateTime.MinValue)
                {
                    FlowEnginesDAL.UpdateLastMonitoredPortsProtocols();
                    lastUpdate = FlowEnginesDAL.LastPortsProtocolsUpdate(AppContext.HostName);
                    if (lastUpdate == DateTime.MinValue)
                    {
                        throw new ApplicationException("Last Monitored PortsProtocols update is invalid (after update)");
                    }
                }
            }
            catch (LastUpdateNotFoundException)
            {
                // If the entry is missing, add it as new entry
                FlowEnginesDAL.InsertEngine(AppContext.HostName, "2055");

                lastUpdate = FlowEnginesDAL.LastPortsProtocolsUpdate(AppContext.HostName);
                if (lastUpdate == DateTime.MinValue)
                {
                    throw new ApplicationException("Last PortsProtocols update is invalid (after adding flow engine)");
                }
            }
            return lastUpdate;
        }
    }

    #endregion
}
