/*
 * Turns changes in the set of nodes with enabled flow sources into node-level events. A
 * QueryChangeNotifier polls the query at the given interval and reports changed and deleted keys;
 * OnQueryChanged raises one event per key that parses as a node ID. Start and Stop only pass
 * through, and the handler is attached in the constructor, so nothing is missed once Start runs.
 */
using System;
using System.Data;
using ValteMex.Orion.NetFlow.Cbqos;

namespace ValteMex.Orion.NetFlow.SNMP
{
    /// <summary>
    /// Watches the nodes that have monitored flow interfaces, every given number of seconds, and
    /// tells which were added or changed and which were removed.
    /// </summary>
    internal class NodeInterfaceChangeNotifier
    {
        /// <summary>
        /// DISTINCT makes a node with several enabled sources one row; a node whose last enabled
        /// source is disabled or removed stops matching.
        /// </summary>
        internal const string NodeQuery = @"SELECT DISTINCT n.NodeID, n.IP_Address, n.EngineID, n.SNMPVersion, n.AgentPort, n.Community, n.ObjectSubType
FROM Nodes n
JOIN Interfaces i ON i.NodeID = n.NodeID
JOIN NetFlowSources s ON s.InterfaceID = i.InterfaceID
WHERE s.Enabled = 1";

        private readonly QueryChangeNotifier _notifier;

        public event EventHandler<NodeChangedEventArgs> NodeChangedOrAdded;
        public event EventHandler<NodeChangedEventArgs> NodeRemoved;

        public NodeInterfaceChangeNotifier(int pollingIntervalSeconds)
            : this(pollingIntervalSeconds, new DefaultQueryChangeDataProvider())
        {
        }

        /// <summary>
        /// The data provider can be replaced; the public constructor passes the default one.
        /// </summary>
        internal NodeInterfaceChangeNotifier(int pollingIntervalSeconds, IQueryChangeDataProvider dataProvider)
        {
            _notifier = new QueryChangeNotifier(dataProvider);
            _notifier.SqlQuery = NodeQuery;
            _notifier.PollingInterval = TimeSpan.FromSeconds(pollingIntervalSeconds);
            _notifier.OnQueryChanged += OnQueryChanged;
        }

        public void Start()
        {
            _notifier.Start();
        }

        public void Stop()
        {
            _notifier.Stop();
        }

        /// <summary>
        /// Within one change notification, changed or added nodes are raised before removed ones.
        /// </summary>
        private void OnQueryChanged(object sender, QueryChangedEventArgs e)
        {
            foreach (string key in e.ChangedKeys)
                Raise(NodeChangedOrAdded, key);
            foreach (string key in e.DeletedKeys)
                Raise(NodeRemoved, key);
        }

        /// <summary>
        /// The handler arrives as a snapshot of the event's subscribers, so the null check and the
        /// call see the same list. Keys that are not integers are skipped silently.
        /// </summary>
        private void Raise(EventHandler<NodeChangedEventArgs> handler, string key)
        {
            int nodeId;
            if (handler != null && int.TryParse(key, out nodeId))
                handler(this, new NodeChangedEventArgs(nodeId));
        }
    }
}
