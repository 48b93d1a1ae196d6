/*
 * OID poll types serialized by name; implicit numbering makes Counter 0 through Table 3, so
 * reordering members changes their numbers.
 */
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "OidPollType", Namespace = Strings.NPMServiceNamespace)]
    public enum OidPollType
    {
        [EnumMember(Value = "Counter")]
        Counter,
        [EnumMember(Value = "Rate")]
        Rate,
        [EnumMember(Value = "Status")]
        Status,
        [EnumMember(Value = "Table")]
        Table
    }
}
