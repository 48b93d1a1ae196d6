/*
 * This answers whether a protocol byte is monitored, and Load and Refresh repopulate it.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IMonitoredProtocolCache
	{
		bool IsProtocolMonitored(byte protocolID);
		void Load();
		void Refresh();
	}
}
