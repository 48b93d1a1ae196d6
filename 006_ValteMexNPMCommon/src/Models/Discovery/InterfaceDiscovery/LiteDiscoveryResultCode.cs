using System;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models.Discovery.InterfaceDiscovery
{
    /// <summary>
    /// Only Succeed is pinned to zero; later codes take 1 and 2 from their order, so insert new
    /// codes at the end.
    /// </summary>
    [Serializable]
    [DataContract(Name = "LiteDiscoveryResultCode", Namespace = @"http://schemas.valtemex.com/2008/NPM")]
    public enum LiteDiscoveryResultCode
    {
        /// <summary>
        /// Success Result Code
        /// </summary>
        [EnumMember]
        Succeed = 0,

        /// <summary>
        /// Error Result Code
        /// </summary>
        [EnumMember]
        InvalidNode,

        /// <summary>
        /// General Error Result Code
        /// </summary>
        [EnumMember]
        GenericError,
    }
}
