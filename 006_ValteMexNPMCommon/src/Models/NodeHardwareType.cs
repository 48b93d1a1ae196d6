using System.Runtime.Serialization;

#region NPM

namespace ValteMex.NPM.Common.Models
{
    /// <summary>
    /// Represents virtualization type of node
    /// </summary>
    [DataContract(Name = "NodeHardwareType", Namespace = Strings.NPMServiceNamespace)]
    public enum NodeHardwareType
    {
        /// <summary>
        /// Hosted by virtualized host
        /// </summary>
        [EnumMember(Value = "VirtualHosted")]
        VirtualHosted = 0,

        /// <summary>
        /// Virtualized, but host is unknown
        /// </summary>
        [EnumMember(Value = "VirtualUnknownHost")]
        VirtualUnknownHost = 1,

        /// <summary>
        /// Physical host
        /// </summary>
        [EnumMember(Value = "Physical")]
        Physical = 2,
    }

}
#endregion
