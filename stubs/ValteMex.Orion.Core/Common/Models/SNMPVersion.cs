// Stand-in for the platform's SNMP versions (the maker's platform, not available).
namespace ValteMex.Orion.Core.Common.Models
{
    public enum SNMPVersion
    {
        None = 0,
        SNMP1 = 1,
        SNMP2 = 2,
        SNMP3 = 3
    }
}
