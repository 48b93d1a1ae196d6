/*
 * This supplies type-of-service entries as a dictionary from byte code to int ID.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
	internal interface ITypeOfServiceDAL
	{
		Dictionary<byte, int> EnumerateTypeOfService();
	}
}
