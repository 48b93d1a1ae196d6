using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    // Contains load balancing types for Data center replication between VSANs
    [DataContract(Name = "VsanLoadBalancingType", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public enum VsanLoadBalancingType
    {
        /// <summary>
        /// Zero is the default when a value is absent, so unset load balancing reads as Unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        srcIdDestId = 1,
        [EnumMember]
        srcIdDestIdOxId = 2
    }

    // Contains media types that can exist on a VSAN
    [DataContract(Name = "VsanMediaType", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public enum VsanMediaType
    {
        /// <summary>
        /// Member names are the wire values, so renaming one (even the spelling) breaks existing
        /// clients.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        FiberChannel = 1,
        [EnumMember]
        Ethernet = 2,
        [EnumMember]
        Infinityband = 3,
        [EnumMember]
        Other = 4
    }

    // Represents the operational state for a VSAN
    [DataContract(Name = "VsanOperationalState", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public enum VsanOperationalState
    {
        /// <summary>
        /// Zero doubles as the default, so an unset state deserializes as Unknown rather than Up or
        /// Down.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Up = 1,
        [EnumMember]
        Down = 2
    }
}
