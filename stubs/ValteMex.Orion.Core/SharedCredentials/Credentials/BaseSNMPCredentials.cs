// Stand-in for the platform's base of the shared SNMP credentials (the maker's platform, not available).
namespace ValteMex.Orion.Core.SharedCredentials.Credentials
{
    public abstract class BaseSNMPCredentials
    {
        public enum SnmpVersions
        {
            SNMPv1 = 1,
            SNMPv2c = 2
        }
    }
}
