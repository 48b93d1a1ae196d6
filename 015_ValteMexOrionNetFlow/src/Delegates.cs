/*
 * These are internal callback signatures for flushing cached detail data, packet and
 * receiver-error notices, license reminders, unmanaged nodes, and port statistics updates.
 */
namespace ValteMex.Orion.NetFlow
{
	internal delegate void FlushDelegate(CachedDetailsData data);

	internal delegate void PacketReceivedEventHandler(object source, PacketReceivedEventArgs e);

	internal delegate void ReceiverExceptionEventHandler(object source, ReceiverExceptionEventArgs e);

	internal delegate void TrialLicenseReminderEventHandler(object sender, TrialLicenseReminderEventArgs e);

	internal delegate void UnmanagedNodeEventHandler(object source, UnmanagedNodeEventArgs e);

	internal delegate void UpdateRecievedPortStat(bool unmonitored, int sourcePort, int destPort);
}
