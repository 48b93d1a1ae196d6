// Stand-in for the platform's SNMP credentials of a node (the maker's platform, not available).
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Common.Models
{
    [DataContract]
    public class SnmpCredentials
    {
        [DataMember] public string CommunityString { get; set; }
        [DataMember] public string SnmpV3Context { get; set; }
        [DataMember] public string SNMPv3UserName { get; set; }
        [DataMember] public string SNMPv3AuthPassword { get; set; }
        [DataMember] public string SNMPv3PrivacyPassword { get; set; }
        [DataMember] public SNMPv3AuthType SNMPv3AuthType { get; set; }
        [DataMember] public SNMPv3PrivacyType SNMPv3PrivacyType { get; set; }
        [DataMember] public bool SNMPV3AuthKeyIsPwd { get; set; }
        [DataMember] public bool SNMPV3PrivKeyIsPwd { get; set; }
    }
}
