// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): SNMPv3 authentication of a session.
namespace ValteMex.Net.SNMP
{
    public enum SNMPAuthType
    {
        None = 0,
        MD5 = 1,
        SHA1 = 2
    }
}
