/*
 * SNMPv3 authentication and privacy settings in two forms: data contract enums with None at 0, and
 * plain enums that carry no serialization attributes.
 */
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    [DataContract(Name = "SNMPv3AuthType", Namespace = Strings.NPMServiceNamespace)]
    public enum SNMPv3AuthType
    {
        [EnumMember(Value = "None")]
        None = 0,
        [EnumMember(Value = "MD5")]
        MD5,
        [EnumMember(Value = "SHA1")]
        SHA1
    }

    [DataContract(Name = "SNMPv3PrivacyType", Namespace = Strings.NPMServiceNamespace)]
    public enum SNMPv3PrivacyType
    {
        [EnumMember(Value = "None")]
        None = 0,
        [EnumMember(Value = "DES56")]
        DES56,
        [EnumMember(Value = "AES128")]
        AES128
    }

	public enum SnmpAuthenticationLevel
	{
		NoAuthNoPriv,
		AuthNoPriv,
		AuthPriv
	}

	public enum SnmpAuthMethod
	{
		/// <summary>
		/// Here MD5 is 0 while SNMPv3AuthType.MD5 is 1, and DES is 0 against DES56 at 1, so casting
		/// between the two sets shifts the value instead of keeping the method.
		/// </summary>
		MD5,
		SHA
	}
	
	public enum SnmpPrivMethod
	{
		DES,
		AES
	}
}
