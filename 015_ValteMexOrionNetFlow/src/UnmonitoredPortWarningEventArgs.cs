/*
 * Event data holding the source and destination port numbers for a warning about unmonitored
 * ports. Both values are fixed at construction and read through properties.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    internal class UnmonitoredPortWarningEventArgs : EventArgs
    {
        readonly int _sourcePort, _destPort;
        public int SourcePort
        {
            get { return _sourcePort; }
        }
        public int DestPort
        {
            get { return _destPort; }
        }

        public UnmonitoredPortWarningEventArgs(int sourcePort, int destPort)
        {
            _sourcePort = sourcePort;
            _destPort = destPort;
        }
    }
}
