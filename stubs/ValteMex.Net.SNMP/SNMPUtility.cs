// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): the network monitor's node settings as the library's.
using ValteMex.NPM.Common.Models;

namespace ValteMex.Net.SNMP
{
    public static class SNMPUtility
    {
        public static SNMPProtocolVersion MapSnmpVersion(SNMPVersion version)
        {
            switch (version)
            {
                case SNMPVersion.SNMP1: return SNMPProtocolVersion.V1;
                case SNMPVersion.SNMP3: return SNMPProtocolVersion.V3;
                default: return SNMPProtocolVersion.V2c;
            }
        }

        public static SNMPAuthType MapAuthType(SNMPv3AuthType authType)
        {
            return authType == SNMPv3AuthType.MD5 ? SNMPAuthType.MD5 : authType == SNMPv3AuthType.SHA1 ? SNMPAuthType.SHA1 : SNMPAuthType.None;
        }

        public static SNMPPrivacyType MapPrivacyType(SNMPv3PrivacyType privacyType)
        {
            return privacyType == SNMPv3PrivacyType.DES56 ? SNMPPrivacyType.DES56 : privacyType == SNMPv3PrivacyType.AES128 ? SNMPPrivacyType.AES128 : SNMPPrivacyType.None;
        }
    }
}
