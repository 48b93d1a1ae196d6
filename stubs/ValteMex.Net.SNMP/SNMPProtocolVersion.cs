// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): the SNMP versions of a request.
namespace ValteMex.Net.SNMP
{
    public enum SNMPProtocolVersion
    {
        V1 = 0,
        V2c = 1,
        V3 = 3
    }
}
