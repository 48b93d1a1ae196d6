using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A flow named an interface index that no managed interface of the node has.
    /// </summary>
    internal class UnmanagedInterfaceWarningEventArgs : EventArgs
    {
        public readonly int NodeID;
        public readonly int InterfaceIndex;
        public readonly string NodeIP;

        public UnmanagedInterfaceWarningEventArgs(int nodeID, int interfaceIndex, string nodeIP)
        {
            NodeID = nodeID;
            InterfaceIndex = interfaceIndex;
            NodeIP = nodeIP;
        }
    }
}
