using System;
using ValteMex.NPM.Common.Models;

namespace ValteMex.Netflow.SNMPDiscovery
{
    /// <summary>
    /// A node found to support a custom-poller group's condition OID (and, with auto assignment,
    /// given the group's pollers).
    /// </summary>
    public class CustomPollerDiscoveryEventArgs : EventArgs
    {
        public CustomPollerDiscoveryEventArgs(Node node, string oid, string pollerGroup)
        {
            Node = node;
            OID = oid;
            PollerGroup = pollerGroup;
        }

        public Node Node { get; private set; }
        public string OID { get; private set; }
        public string PollerGroup { get; private set; }
    }
}
