/*
 * Result codes serialized by name under the shared namespace; Ok is 0, so an unset code reads as
 * success, and the others name server, node or template problems.
 */
using System.Runtime.Serialization;

#region NPM

namespace ValteMex.NPM.Common
{
    [DataContract(Name="NPMCommonErrorCode", Namespace = Strings.NPMServiceNamespace)]
    public enum NPMCommonErrorCode
    {
        [EnumMember(Value = "Ok")]
        Ok = 0,
        [EnumMember(Value = "ServerError")]
        ServerError = 1,
        [EnumMember(Value = "InvalidNodeID")]
        InvalidNodeID = 2,
        [EnumMember(Value = "EmptyNodeList")]
        EmptyNodeList = 3,
        [EnumMember(Value = "InvalidTemplateID")]
        InvalidTemplateID = 4,
        [EnumMember(Value = "EmptyTemplateList")]
        EmptyTemplateList = 5
    }
}

#endregion
