/*
 * Node subtype of None, SNMP or ICMP, serialized as member names; None (0) is the default when
 * nothing is set.
 */
using System.Runtime.Serialization;

#region NPM

namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "NodeSubType", Namespace = Strings.NPMServiceNamespace)]
    public enum NodeSubType
    {
        [EnumMember(Value = "None")]
        None = 0,

        [EnumMember(Value = "SNMP")]
        SNMP = 1,

        [EnumMember(Value = "ICMP")]
        ICMP = 2
    }

    

}

#endregion
