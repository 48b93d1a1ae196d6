/*
 * Pairs a received flow datagram with its sender, byte count and arrival time. The constructor
 * truncates local time to the whole minute, e.g. 14:37:52.8 becomes 14:37:00, so all packets
 * within one minute share a timestamp.
 */
using System;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
    internal struct RawFlowPacket
    {
        public readonly int Size;
        public readonly DateTime TimeStamp;
 
        public IPAddress SourceAddress;
        public ArrayFragment<byte> RawPacket;

        public RawFlowPacket(ArrayFragment<byte> rawPacket, int size, IPAddress sourceAddress)
        {
            DateTime now = DateTime.Now;
            DateTime fixedTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);

            SourceAddress = sourceAddress;
            RawPacket = rawPacket;
            Size = size;
            TimeStamp = fixedTime;
        }
    }
}
