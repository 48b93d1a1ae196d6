using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A datagram came from a managed node that is not a monitored flow source.
    /// </summary>
    internal class UnmonitoredNodeEventArgs : EventArgs
    {
        public readonly int NodeID;
        public readonly string NodeIP;

        public UnmonitoredNodeEventArgs(int nodeID, string nodeIP)
        {
            NodeID = nodeID;
            NodeIP = nodeIP;
        }
    }
}
