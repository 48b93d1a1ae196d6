/*
 * Levels of access, serialized by data contract as member names under the shared service
 * namespace; Unknown is 0 and so is the default.
 */
using System.Runtime.Serialization;


namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "AccessType", Namespace = Strings.NPMServiceNamespace)]
    public enum AccessType
    {
        [EnumMember(Value = "Unknown")]
        Unknown = 0,
        [EnumMember(Value = "ReadOnly")]
        ReadOnly = 1,
        [EnumMember(Value = "ReadWrite")]
        ReadWrite = 2,
        [EnumMember(Value = "WriteOnly")]
        WriteOnly = 3,
        [EnumMember(Value = "NotAvailable")]
        NotAvailable = 4,
    }
}
