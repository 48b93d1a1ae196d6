// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): SNMPv3 privacy of a session.
namespace ValteMex.Net.SNMP
{
    public enum SNMPPrivacyType
    {
        None = 0,
        DES56 = 1,
        AES128 = 2
    }
}
