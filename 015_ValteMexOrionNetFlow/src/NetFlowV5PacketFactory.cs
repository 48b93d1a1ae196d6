using System;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// NetFlow packet factory.
    /// </summary>
    internal class NetFlowV5PacketFactory : IFlowPacketFactory
    {
        /// <summary>
        /// Called when a packet is successfully constructed.
        /// </summary>
        public event EventHandler<PacketConstructedEventArgs> PacketConstructed;

        /// <summary>
        /// Called if an error occurs.
        /// </summary>
        public event ReceiverExceptionEventHandler Error;

        /// <summary>
        /// Packet factory function. This tries to create those packets.
        /// </summary>
        /// <param name="rawBuffer">The packet data in its original form.</param>
        /// <param name="bufferLength">Length of the packet.</param>
        /// <param name="sourceAddress">Source IP address packet is coming in on.</param>
        /// <param name="timeStamp">Time that packet was received.</param>
        /// <param name="packet">Out parameter that will be populated with the contents of the packet (if successful).</param>
        /// <returns>A boolean indicating success.</returns>
        public bool TryConstructPacket(ArrayFragment<byte> rawBuffer, int bufferLength, IPAddress sourceAddress, DateTime timeStamp, out IFlowPacket packet)
        {
            packet = null;
            // we could use packet.Version instead, but netflowpacket constructor skips the first 2b.
            int version = (Convert.ToInt32(rawBuffer[0]) << 8) + Convert.ToInt32(rawBuffer[1]);
            // Packets that are not version 5 are rejected without raising Error. Another factory
            // can then try them.
            if (version != 5)
            {
                return false;
            }

            try
            {
                // Any exception from parsing becomes an Error event and a false result. No
                // exception reaches the caller, and packet stays null.
                packet = new NetFlowPacket(rawBuffer, bufferLength, sourceAddress, timeStamp);
            }
            catch(Exception e)
            {
                if (Error != null)
                {
                    Error(this, new ReceiverExceptionEventArgs(string.Format("Exception caught in NetFlowV5PacketFactory: {0}", e.Message)));
                }
                return false;
            }

            // Raised only after a successful build. It reports the record count and byte size,
            // which can be used for packet statistics.
            if (PacketConstructed != null)
            {
                PacketConstructed(this, new PacketConstructedEventArgs(packet.PDURecordCount, packet.PacketSize));
            }

            return true;
        }
    }
}
