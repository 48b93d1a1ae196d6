/*
 * SNMP versions serialized by name; implicit numbering gives None 0, SNMP1 1, SNMP2c 2 and SNMP3
 * 3, so each version's number equals its version digit.
 */
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "SNMPVersion", Namespace = Strings.NPMServiceNamespace)]
    public enum SNMPVersion
    {
        [EnumMember(Value = "None")]
        None = 0,
        [EnumMember(Value = "SNMP1")]
        SNMP1,
        [EnumMember(Value = "SNMP2c")]
        SNMP2c,
        [EnumMember(Value = "SNMP3")]
        SNMP3
    }
}
