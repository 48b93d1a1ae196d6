/*
 * This resolves a node and interface index to a NodeInterfaceID, and its cleanup takes separate
 * expiry spans for managed and unmanaged entries.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
	internal interface INodeInterfaceCache
	{
		event EventHandler<UnmanagedNodeInterfaceWarningEventArgs> UnmanagedNodeInterfaceWarning;
		NodeInterfaceID FindNodeInterface(int nodeID, int interfaceIndex, string nodeIPAddress);
		void CleanupInterfaceIDExpired(TimeSpan nodeInterfaceIDCacheExpireTimeMinutes, TimeSpan nodeInterfaceIDCacheExpireTimeMinutesUnManaged);
	}
}
