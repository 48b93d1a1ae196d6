/*
 * TryConstructPacket follows the Try pattern, returning success and handing back the built packet
 * through its out parameter.
 */
using System;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
	internal interface IFlowPacketFactory
	{
		event EventHandler<PacketConstructedEventArgs> PacketConstructed;
		event ReceiverExceptionEventHandler Error;
		bool TryConstructPacket(ArrayFragment<byte> rawBuffer, int length, IPAddress sourceAddress, DateTime timeStamp, out IFlowPacket packet);
	}
}
