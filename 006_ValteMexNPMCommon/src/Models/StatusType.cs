/*
 * Status levels serialized by name with explicit values 0 to 5; Unknown (0) is the default when no
 * value is given.
 */
using System.Runtime.Serialization;
namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "StatusType", Namespace = Strings.NPMServiceNamespace)]
    public enum StatusType
    {
        [EnumMember(Value = "Unknown")]
        Unknown = 0,
        [EnumMember(Value = "Mandatory")]
        Mandatory = 1,
        [EnumMember(Value = "Optional")]
        Optional = 2,
        [EnumMember(Value = "Obsolete")]
        Obsolete = 3,
        [EnumMember(Value = "Deprecated")]
        Deprecated = 4,
        [EnumMember(Value = "Current")]
        Current = 5
    }
}
