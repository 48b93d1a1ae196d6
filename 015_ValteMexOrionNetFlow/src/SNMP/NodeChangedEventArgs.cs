using System;

namespace ValteMex.Orion.NetFlow.SNMP
{
    /// <summary>
    /// A monitored node that was added, changed or removed.
    /// </summary>
    internal class NodeChangedEventArgs : EventArgs
    {
        public NodeChangedEventArgs(int nodeId)
        {
            NodeId = nodeId;
        }

        public int NodeId { get; private set; }
    }
}
