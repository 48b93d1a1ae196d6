// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): the SNMPv3 security of a request.
namespace ValteMex.Net.SNMP
{
    public class SNMPSessionHandle
    {
        public string Username { get; set; }
        public SNMPAuthType AuthType { get; set; }
        public string AuthPassword { get; set; }
        public SNMPPrivacyType PrivacyType { get; set; }
        public string PrivacyPassword { get; set; }
    }
}
