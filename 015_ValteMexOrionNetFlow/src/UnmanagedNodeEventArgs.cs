using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A datagram came from an address that is no managed node.
    /// </summary>
    internal class UnmanagedNodeEventArgs : EventArgs
    {
        public readonly string NodeIP;

        public UnmanagedNodeEventArgs(string nodeIP)
        {
            NodeIP = nodeIP;
        }
    }
}
