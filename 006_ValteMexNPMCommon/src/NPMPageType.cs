/*
 * Page kinds serialized by name; Alerts is 0, SysLog 1 and Traps 2.
 */
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common
{
	[DataContract(Name = "NPMPageType", Namespace = Strings.NPMServiceNamespace)]
	public enum NPMPageType
	{
		[EnumMember(Value = "Alerts")]
		Alerts = 0,
		[EnumMember(Value = "SysLog")]
		SysLog,
		[EnumMember(Value = "Traps")]
		Traps
	}
}
