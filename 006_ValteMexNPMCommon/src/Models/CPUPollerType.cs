/*
 * Kinds of CPU poller, serialized by name; the byte base keeps every value within 0–255, and
 * Unknown (0) is the default.
 */
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "CPUPollerType", Namespace = Strings.NPMServiceNamespace)]
    public enum CPUPollerType : byte
    {

        [EnumMember(Value = "Unknown")]
        Unknown = 0,

        [EnumMember(Value = "Host")]
        Host = 1,

        [EnumMember(Value = "Cisco")]
        Cisco = 2,

        [EnumMember(Value = "VMWareESX")]
        VMWareESX = 3

    }


}
