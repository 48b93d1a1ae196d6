/*
 * Resource categories serialized as member names under the shared namespace; values are explicit,
 * 0 to 5, so inserting a member does not shift the existing numbers.
 */
using System.Runtime.Serialization;


namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "ResourceType", Namespace = Strings.NPMServiceNamespace)]
    public enum ResourceType
    {
        [EnumMember(Value = "CpuAndMemoryUtilization")]
        CpuAndMemoryUtilization = 0,
        [EnumMember(Value = "Volume")]
        Volume = 1,
        [EnumMember(Value = "Wireless")]
        Wireless = 2,
        [EnumMember(Value = "Interface")]
        Interface = 3,
        [EnumMember(Value = "InterfacePoller")]
        InterfacePoller = 4,
        [EnumMember(Value = "NodeInfo")]
        NodeInfo = 5
    }
}
