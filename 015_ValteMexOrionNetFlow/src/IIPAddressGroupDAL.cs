/*
 * This returns enabled IP address groups in a dictionary keyed by double.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
	internal interface IIPAddressGroupDAL
	{
		Dictionary<double, IPAddressGroup> EnumerateEnabled();
	}
}
