using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A flow used an IP protocol that is not monitored.
    /// </summary>
    internal class UnmonitoredProtocolWarningEventArgs : EventArgs
    {
        public readonly byte Protocol;

        public UnmonitoredProtocolWarningEventArgs(byte protocol)
        {
            Protocol = protocol;
        }
    }
}
