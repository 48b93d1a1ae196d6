/*
 * Watches the database for changes to nodes that have at least one CBQoS-enabled NetFlow source.
 * For each changed node the poller already monitors, it asks the poller to update that node's job.
 * A QueryChangeNotifier re-runs the query every CbqosPollerChangeWatchInterval seconds and fires
 * its events on thread pool threads.
 */
using System;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosPollerJobWatcher
    {
        private static readonly Log Log = new Log();

        private readonly CbqosPoller _poller;
        private readonly QueryChangeNotifier _nodeChange;

        /// <summary>
        /// A change to any selected node column, such as the address, engine or SNMP credentials,
        /// changes that row's hash and so triggers a job update. DISTINCT keeps one row per node
        /// even when the node has several enabled interfaces.
        /// </summary>
        private string nodeQuery = @"
SELECT DISTINCT n.NodeID, n.IP_Address, n.EngineID, n.Community, n.SNMPVersion, n.AgentPort, n.SNMPV3Username, n.SNMPV3AuthKey, n.SNMPV3PrivKey, n.SNMPV3AuthMethod, n.SNMPV3PrivMethod, n.SNMPV3Context, n.SNMPV3PrivKeyIsPwd, n.SNMPV3AuthKeyIsPwd, n.SNMPV2Only
FROM Nodes n
JOIN Interfaces i ON i.NodeID=n.NodeID
JOIN NetFlowSources s ON i.InterfaceID=s.InterfaceID
WHERE s.cbQoSEnabled=1";

        public CbqosPollerJobWatcher(CbqosPoller poller)
        {
            _poller = poller;

            TimeSpan changeWatchInterval = TimeSpan.FromSeconds(Settings.CbqosPollerChangeWatchInterval);
            _nodeChange = new QueryChangeNotifier();
            _nodeChange.SqlQuery = nodeQuery;
            _nodeChange.PollingInterval = changeWatchInterval;
            _nodeChange.FireEventsAsynchronously = true;
            _nodeChange.OnQueryChanged += OnNodeQueryChanged;
        }

        public void Start()
        {
            _nodeChange.Start();
        }

        public void Stop()
        {
            _nodeChange.Stop();
        }

        public void CheckNow()
        {
            _nodeChange.QueryNow();
        }

        /// <summary>
        /// Keys are NodeID values because KeyColumnIndex stays at 0, the first selected column.
        /// Nodes not yet monitored are ignored, and deleted keys are not acted on here.
        /// </summary>
        private void OnNodeQueryChanged(object sender, QueryChangedEventArgs e)
        {
            foreach (var key in e.ChangedKeys)
            {
                var nodeID = Int32.Parse(key);

                if(_poller.IsNodeMonitored(nodeID))
                {
                    Log.InfoFormat("CBQoS poll job watcher - update job for node {0}.", nodeID);
                    _poller.UpdateNode(nodeID); 
                }
            }
        }
    }
}
