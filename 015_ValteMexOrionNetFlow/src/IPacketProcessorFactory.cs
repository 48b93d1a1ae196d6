/*
 * This creates a NetFlowPacketProcessor for one node, identified by its IP address.
 */
using System.Net;

namespace ValteMex.Orion.NetFlow
{
	internal interface IPacketProcessorFactory
	{
		NetFlowPacketProcessor CreatePacketProcessor(IPAddress nodeIPAddress);
	}
}
