/*
 * Keeps the set of monitored protocol IDs in memory and reloads it from MonitoredProtocolDAL when
 * this host's last-update time in the database moves forward. The dictionary is static, so all
 * instances share it, and a Load by any one of them replaces it for every instance. Refresh reads
 * only the timestamp and reloads only when the timestamp is later.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
	internal class MonitoredProtocolCache : IMonitoredProtocolCache
	{
		#region Data members

		private DateTime lastMonitoredProtocolUpdate;
		private static Dictionary<byte, byte> protocols = new Dictionary<byte, byte> ();

		private MonitoredProtocolDAL protocolsDAL;
		#endregion Data members

		public MonitoredProtocolCache (MonitoredProtocolDAL protocolsDAL)
		{
			if (protocolsDAL == null)
			{
				throw new ArgumentNullException ("monitoredProtocolDAL");
			}

			this.protocolsDAL = protocolsDAL;
			// Load reads through protocolsDAL, so that field must be assigned first.
			this.Load ();

			this.lastMonitoredProtocolUpdate = MonitoredProtocolCache.ReadLastMonitoredProtocolsUpdate ();
		}

		public bool IsProtocolMonitored (byte protocolID)
		{
			byte value;
			return protocols.TryGetValue (protocolID, out value);
		}

		public void Load ()
		{
			Dictionary<byte, byte> list = this.protocolsDAL.EnumerateProtocol ();
			protocols = list;
		}

		public void Refresh ()
		{
			var temp = MonitoredProtocolCache.ReadLastMonitoredProtocolsUpdate ();
			if (this.lastMonitoredProtocolUpdate < temp)
			{
				this.Load ();
				this.lastMonitoredProtocolUpdate = temp;
			}
		}

		private static DateTime ReadLastMonitoredProtocolsUpdate ()
		{
			DateTime lastUpdate;

			try
			{
				// A MinValue timestamp triggers one update and one re-read, and a missing engine
				// row is inserted before re-reading; either path throws if the value is still
				// MinValue. An ApplicationException thrown inside the try is not caught by the
				// LastUpdateNotFoundException handler.
				lastUpdate = FlowEnginesDAL.LastTransportProtocolsUpdate (AppContext.HostName);
				if (lastUpdate == DateTime.MinValue)
				{
					FlowEnginesDAL.UpdateLastMonitoredProtocols ();
					lastUpdate = FlowEnginesDAL.LastTransportProtocolsUpdate (AppContext.HostName);

					if (lastUpdate == DateTime.MinValue)
					{
						throw new ApplicationException ("Last Monitored Protocols update is invalid (after update)");
					}
				}
			}
			catch (LastUpdateNotFoundException)
			{
				FlowEnginesDAL.InsertEngine (AppContext.HostName, "2055");
				lastUpdate = FlowEnginesDAL.LastTransportProtocolsUpdate (AppContext.HostName);
				if (lastUpdate == DateTime.MinValue)
				{
					throw new ApplicationException ("Last Monitored Protocols update is invalid (after adding flow engine)");
				}
			}

			return lastUpdate;
		}
	}
}
