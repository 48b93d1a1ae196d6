using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A flow named an interface that is managed but not monitored for flows.
    /// </summary>
    internal class UnmonitoredInterfaceWarningEventArgs : EventArgs
    {
        public readonly int InterfaceID;
        public readonly string InterfaceName;

        public UnmonitoredInterfaceWarningEventArgs(int interfaceID, string interfaceName)
        {
            InterfaceID = interfaceID;
            InterfaceName = interfaceName;
        }
    }
}
