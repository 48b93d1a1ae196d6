// Stand-in for the platform's SNMP credential entry of a discovery profile (the maker's platform, not available).
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Models.Discovery
{
    public class SnmpEntry
    {
        public SNMPVersion Version { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
        public int OrderID { get; set; }
        public string UserName { get; set; }
        public string Context { get; set; }
        public SnmpAuthenticationLevel AuthLevel { get; set; }
        public SnmpAuthMethod AuthMethod { get; set; }
        public string AuthPassword { get; set; }
        public bool AuthIsKey { get; set; }
        public SnmpPrivMethod PrivMethod { get; set; }
        public string PrivPassword { get; set; }
        public bool PrivIsKey { get; set; }
    }
}
