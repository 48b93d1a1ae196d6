// Stand-in for the platform's SNMP request kinds (job engine v2 SNMP jobs; the maker's platform, not available).
namespace ValteMex.Orion.Core.Jobs2
{
    public enum SnmpRequestType
    {
        Get = 0,
        GetNext = 1,
        GetSubtree = 2
    }
}
