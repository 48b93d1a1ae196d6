/*
 * Two enums for service outcomes, both serialized as member names: NPMFaultType with Unknown at 0,
 * and NPMResultCode numbered implicitly from Ok at 0.
 */
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common
{
    [DataContract(Name = "NPMFaultType", Namespace = Strings.NPMServiceNamespace)]
    public enum NPMFaultType
    {
        [EnumMember(Value = "Unknown")]
        Unknown = 0,
        [EnumMember(Value = "License")]
        License = 1
    }


    /// <summary>
    /// Implicit values run from Ok 0 through ServerBusy 5, so adding a member anywhere but the end
    /// shifts the later numbers.
    /// </summary>
    [DataContract(Name = "NPMResultCode", Namespace = Strings.NPMServiceNamespace)]
    public enum NPMResultCode
    {
        [EnumMember(Value = "Ok")]
        Ok,
        [EnumMember(Value = "UIError")]
        UIError,
        [EnumMember(Value = "LogicError")]
        LogicError,
        [EnumMember(Value = "SecurityError")]
        SecurityError,
        [EnumMember(Value = "InternalError")]
        InternalError,
        [EnumMember(Value = "ServerBusy")]
        ServerBusy
    }
}
