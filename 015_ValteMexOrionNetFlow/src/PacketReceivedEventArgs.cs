using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Tells how many bytes one received datagram held.
    /// </summary>
    internal class PacketReceivedEventArgs : EventArgs
    {
        public readonly int ReadBytes;

        public PacketReceivedEventArgs(int readBytes)
        {
            ReadBytes = readBytes;
        }
    }
}
