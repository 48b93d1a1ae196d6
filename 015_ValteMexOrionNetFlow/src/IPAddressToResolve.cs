using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// An address queued for name resolution (NetFlowAddressToResolve: IPAddress, Reason, Timestamp).
    /// </summary>
    internal class IPAddressToResolve
    {
        public IPAddressToResolve(long ipAddress, DNSFunction reason, DateTime timestamp)
        {
            IPAddress = ipAddress;
            Reason = reason;
            Timestamp = timestamp;
        }

        public long IPAddress { get; private set; }
        public DNSFunction Reason { get; private set; }
        public DateTime Timestamp { get; private set; }
    }
}
