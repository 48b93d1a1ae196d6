/*
 * Enumerates two poller-adding options, default pollers or none, as a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models.Discovery.InterfaceDiscovery
{
    /// <summary>
    /// The explicit contract name and namespace, not the C# type name, identify this enum in
    /// data-contract serialization.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AddPollers", Namespace = @"http://schemas.valtemex.com/2008/NPM")]
    public enum AddPollers
	{
		[EnumMember]
        AddDefaultPollers,

        [EnumMember]
        AddNoPollers,
    }
}
