/*
 * Carries a constructed packet's PDU and byte counts, as read-only fields, to event handlers.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
	internal class PacketConstructedEventArgs : EventArgs
	{
		public readonly int PduCount;
		public readonly int ByteCount;

        public PacketConstructedEventArgs(int pduCount, int byteCount)
		{
			PduCount = pduCount;
			ByteCount = byteCount;
		}
	}
}
