/*
 * Builds NetFlow version 1 packets from a received buffer. It checks the big-endian version in the
 * first two bytes, constructs the packet, and reports failures through Error and successes through
 * PacketConstructed.
 */
using System;
using System.Net;

namespace ValteMex.Orion.NetFlow
{
	class NetFlowV1PacketFactory : IFlowPacketFactory
	{
		public event EventHandler<PacketConstructedEventArgs> PacketConstructed;
		public event ReceiverExceptionEventHandler Error;

		#region Implementation of IFlowPacketFactory

		public bool TryConstructPacket(ArrayFragment<byte> rawBuffer, int length, IPAddress sourceAddress, DateTime timeStamp, out IFlowPacket packet)
		{
            packet = null;
            // Bytes 0x00 0x01 give version 1. Any other version returns false without raising
            // either event.
            int version = (Convert.ToInt32(rawBuffer[0]) << 8) + Convert.ToInt32(rawBuffer[1]);

			if (version != 1)
			{
				return false;
			}
			try
			{
				// If the constructor throws, the exception becomes an Error event and a false
				// return, and packet stays null.
				packet = new NetFlowPacket(rawBuffer, length, sourceAddress, timeStamp);
			}
			catch (Exception e)
			{
				if (Error != null)
					Error(this, new ReceiverExceptionEventArgs("Exception caught in NetFlowV1PacketFactory: " + e.Message));
				return false;
			}

			if(PacketConstructed != null)
			{
				PacketConstructed(this, new PacketConstructedEventArgs(packet.PDURecordCount, packet.PacketSize));
			}

			return true;
		}
		#endregion
	}
}
