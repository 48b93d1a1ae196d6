using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A resolved host: the address, its sortable form, the names found for it and how long the
    /// entry is kept (FlowCorrelationPostDNS).
    /// </summary>
    internal class DNSObject
    {
        public string IPAddress { get; set; }
        public long IPAddressSort { get; set; }
        public string Hostname { get; set; }
        public string FullHostname { get; set; }
        public string Domain { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public DateTime CacheExpiration { get; set; }
        public DateTime CacheDelete { get; set; }
    }
}
