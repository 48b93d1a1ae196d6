/*
 * Variable types for OID values, serialized by name; explicit and implicit numbers are mixed,
 * leaving 2 and 7 unused, and two later names alias earlier members rather than adding new values.
 */
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "OidVariableType", Namespace = Strings.NPMServiceNamespace)]
    public enum OidVariableType
    {
        [EnumMember(Value = "None")]
        None = 0,
		[EnumMember(Value = "Text")]
		Text = 1,
		[EnumMember(Value = "MacAddress")]
		MacAddress = 3,
		[EnumMember(Value = "IPAddress")]
		IPAddress = 4,
		[EnumMember(Value = "Counter")]
        Counter = 5,
        /// <summary>
        /// Implicit numbering gives Gauge 6; WirelessRate is set to 8, and the members after it
        /// count on from there, ending with ByteValue at 17.
        /// </summary>
        [EnumMember(Value = "Gauge")]
        Gauge,
        [EnumMember(Value = "WirelessRate")]
        WirelessRate = 8,
        [EnumMember(Value = "TrueFalse")]
        TrueFalse,
        [EnumMember(Value = "FalseTrue")]
        FalseTrue,
        [EnumMember(Value = "CleanMacAddress")]
        CleanMacAddress,
        [EnumMember(Value = "HexValue")]
        HexValue,
        [EnumMember(Value = "TimeTicks")]
        TimeTicks,
        [EnumMember(Value = "HighBandwidth")]
        HighBandwidth,
        [EnumMember(Value = "AdminStatus")]
        AdminStatus,
        [EnumMember(Value = "OperationalStatus")]
        OperationalStatus,
        [EnumMember(Value = "ByteValue")]
        ByteValue,

        /// <summary>
        /// Enumeration equals HexValue (12) and Sequence equals ByteValue (17), so a numeric value
        /// cannot tell either pair apart.
        /// </summary>
        [EnumMember(Value = "Enumeration")]
        Enumeration = HexValue,
        [EnumMember(Value = "Sequence")]
        Sequence = ByteValue
    }
}
