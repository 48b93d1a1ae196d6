/*
 * This is a sink for collector notifications. PacketReceived takes a byte count, and every other
 * member has a sender-plus-args signature. That lets each one be attached directly as an event
 * handler for queue, listener, node, interface or protocol warnings.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IPacketEventHandler
	{
		void PacketReceived(int readBytes);
		void PacketQueueLengthChanged(object sender, QueueLengthChangeEventArgs args);
		void ListenerWarning(object sender, ListenerWarningEventArgs args);
		void UnmonitoredNodeWarning(object sender, UnmonitoredNodeEventArgs args);
		void UnmonitoredInterfaceWarning(object sender, UnmonitoredInterfaceNodeWarningEventArgs args);
		void UnmanagedInterfaceWarning(object sender, UnmanagedInterfaceWarningEventArgs args);
		void UnmonitoredProtocolWarning(object sender, UnmonitoredProtocolWarningEventArgs args);
		void InterfaceAdded(object sender, UnmonitoredInterfaceNodeWarningEventArgs args);
	}
}
