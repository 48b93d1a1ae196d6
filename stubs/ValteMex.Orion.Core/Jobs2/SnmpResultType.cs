// Stand-in for the platform's SNMP job result kinds (job engine v2 SNMP jobs; the maker's platform, not available).
namespace ValteMex.Orion.Core.Jobs2
{
    public enum SnmpResultType
    {
        Success = 0,
        Error = 1,
        Timeout = 2
    }
}
