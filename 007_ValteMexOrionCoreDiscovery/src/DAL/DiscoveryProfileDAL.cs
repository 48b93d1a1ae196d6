using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Discovery.DataAccess;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;

namespace ValteMex.Orion.Core.Discovery.DAL
{
	public class DiscoveryProfileDAL : IDiscoveryDAL
	{
        #region IDiscoveryDAL

		/// <summary>
		/// Performs all DB operations related to creation (not updating) of new discovery profile. 
		/// Is responsible for generating ProfileID after creation.
		/// </summary>
		/// <param name="configuration">Profile configuration to store in DB. NOTE - should not have set ProfileID.</param>
		/// <param name="affectedCredentials">Ids of affected credentials. Don't have to be handled in same transaction.</param>
		/// <returns>New ProfileID given by DB.</returns>
		public int CreateNewConfiguration(DiscoveryConfiguration configuration, out List<int> affectedCredentials)
		{
			// A profile that already has an ID must go through StoreDiscoveryConfiguration
			// instead; creating it again would leave a second row for the same configuration.
			if (null != configuration.ProfileID)
				throw new ArgumentException("Property configuration.ProfileID has a value.");

			// The plugin XML is written with the placeholder row, so the row holds the plugin
			// settings even before the full store below runs.
			string pluginConfigsSerialized = configuration.PluginConfigurations.ToXml();

			// we will create dummy profile into DB - real one will be done later
			DiscoveryProfileEntry dummyProfile = DiscoveryProfileEntry.Insert(String.Empty, String.Empty, 0, DateTime.MaxValue, 0, new DiscoveryComplexStatus(DiscoveryStatus.Starting, String.Empty), Guid.Empty, 0, 0, 0, 0, 0, 0, false, false, true, false, false, DiscoverySelectionMethod.SNMPv1Community, 0, DateTime.MinValue, 0, false, pluginConfigsSerialized, false);
			
			// The placeholder row is only a way to get a database-generated ProfileID; every value
			// in it except the plugin XML is overwritten by the store call below.
			if (null == dummyProfile)
				throw new Exception("Unable to create profile.");

			// The ID must be set before storing, because StoreDiscoveryConfiguration rejects a
			// configuration without ProfileID and looks the row up by it.
			configuration.ProfileID = dummyProfile.ProfileID;
			
			// The insert and the store are separate operations, so a failure here leaves the
			// placeholder row with status Starting in the table.
			affectedCredentials = StoreDiscoveryConfiguration(configuration);

            return dummyProfile.ProfileID;
        }

		/// <summary>
		/// Gets entire <see cref="DiscoveryConfiguration"/> for specified profile ID.
		/// </summary>
		/// <param name="profileID">ID of profile.</param>
		/// <returns>Retrieved <see cref="DiscoveryConfiguration"/>.</returns>
		/// <exception cref="System.Exception">When profile could not be loaded.</exception>
		public DiscoveryConfiguration GetDiscoveryConfiguration(int profileID)
		{
			DiscoveryProfileEntry profile = DiscoveryProfileEntry.GetProfileByID(profileID);

			if (null == profile)
				throw new Exception(string.Format("Requested profile {0} not found.", profileID));

			DiscoveryConfiguration configuration = new DiscoveryConfiguration();

			configuration.Name = profile.Name;
			configuration.Description = profile.Description;
			configuration.ProfileID = profileID;
			configuration.EngineID = profile.EngineID;
			configuration.Status = profile.Status;
			configuration.SnmpRetries = profile.SNMPRetries;
			// Timeouts are stored as milliseconds, the repeat interval as seconds, and the job
			// timeout and schedule frequency as minutes; these units must match the conversions in
			// StoreDiscoveryConfiguration.
			configuration.SnmpTimeout = new TimeSpan(0, 0, 0, 0, profile.SNMPTimeout);
			configuration.SearchTimeout = new TimeSpan(0, 0, 0, 0, profile.SearchTimeout);
			configuration.RepeatInterval = new TimeSpan(0, 0, Convert.ToInt32(profile.RepeatInterval));
			configuration.HopCount = profile.HopCount;
			configuration.SipSocket = profile.SIPPort;
			configuration.LastRun = profile.LastRun;
			configuration.JobID = profile.JobID;
			configuration.RuntimeInSeconds = profile.RuntimeInSeconds;
			configuration.DuplicateNodes = profile.DuplicateNodes;
			configuration.OperationallyUp = profile.ImportUpInterface;
			configuration.OperationallyDown = profile.ImportDownInterface;
			configuration.Shutdown = profile.ImportShutdownInterface;
			configuration.SelectionMethod = profile.SelectionMethod;
			configuration.JobTimeout = new TimeSpan(0, profile.JobTimeout, 0);
			configuration.ScheduleRunAtTime = profile.ScheduleRunAtTime;
			configuration.ScheduleRunFrequency = new TimeSpan(0, profile.ScheduleRunFrequency, 0);
			configuration.ActiveProfile = profile.Active;
			configuration.MyAddress = string.Empty;

			// load serialized content
			configuration.PluginConfigurations = new DiscoveryPluginItems<DiscoveryPluginConfigurationBase>(profile.PluginConfigurations);

			// Plugins run in the order this helper gives, so a later plugin sees the configuration
			// changes made by earlier ones.
			IDiscoveryPlugin[] plugins = DiscoveryHelper.GetOrderedDiscoveryPlugins();

			// allow plugins to load their parts of the discovery configuration
			foreach (IDiscoveryPlugin iDiscoveryPlugin in plugins)
			{
				if (iDiscoveryPlugin is IDiscoveryPluginConfigurationStoreExtension)
				{
					((IDiscoveryPluginConfigurationStoreExtension)iDiscoveryPlugin).LoadDiscoveryConfiguration(configuration);
				}
			}

			// SNMP Only is for backward compatibility
			configuration.DisableICMP = profile.SNMPOnly;

			// MyAddress is never persisted and always comes back as an empty string.
			return configuration;
		}

        
		/// <summary>
		/// Performs all operations in database related to update of existing discovery profile.
		/// Dbservice don't have to insert new profile in this method, but should throw exception if profile does not exist!
		/// </summary>
		/// <param name="configuration">Discovery configuration to store in database.</param>
		/// <returns>Ids of affected credentials. Don't have to be handled in same transaction.</returns>
		/// <exception cref="System.Exception">If profile does not exist.</exception>
		public List<int> StoreDiscoveryConfiguration(DiscoveryConfiguration configuration)
		{
			if (null == configuration)
				throw new ArgumentNullException("configuration");

			if (null == configuration.ProfileID)
				throw new ArgumentNullException("configuration.ProfileID");

			DiscoveryProfileEntry profile = DiscoveryProfileEntry.GetProfileByID(configuration.ProfileID.Value);

			if (null == profile)
				throw new Exception(string.Format("Requested profile {0} not found.", configuration.ProfileID));

			profile.Name = configuration.Name;
			profile.Description = configuration.Description;
			profile.EngineID = configuration.EngineID;
			profile.Status = configuration.Status;
			profile.SNMPRetries = (short)configuration.SnmpRetries;
			// TimeSpan.MinValue marks an unset value and is stored as 0. Convert.ToInt16 throws
			// OverflowException above 32767 ms, so for example a 40 second timeout cannot be
			// stored.
			profile.SNMPTimeout = (short)(configuration.SnmpTimeout == TimeSpan.MinValue ? 0 : Convert.ToInt16(configuration.SnmpTimeout.TotalMilliseconds));
			profile.SearchTimeout = (short)(configuration.SearchTimeout == TimeSpan.MinValue ? 0 : Convert.ToInt16(configuration.SearchTimeout.TotalMilliseconds));
			// The repeat interval is truncated to whole seconds; 90.7 s is stored as 90.
			profile.RepeatInterval = configuration.RepeatInterval == TimeSpan.MinValue ? 0 : (long)configuration.RepeatInterval.TotalSeconds;
			// Convert.ToByte throws OverflowException when the hop count is outside 0..255.
			profile.HopCount = Convert.ToByte(configuration.HopCount);
			profile.SIPPort = configuration.SipSocket;
			profile.LastRun = configuration.LastRun;
			profile.JobID = configuration.JobID;
			profile.RuntimeInSeconds = configuration.RuntimeInSeconds;
			profile.DuplicateNodes = configuration.DuplicateNodes;
			profile.ImportUpInterface = configuration.OperationallyUp;
			profile.ImportDownInterface = configuration.OperationallyDown;
			profile.ImportShutdownInterface = configuration.Shutdown;
			profile.SelectionMethod = configuration.SelectionMethod;
			// Convert.ToInt32 rounds to the nearest minute, and ties go to the even value, so 2.5
			// minutes is stored as 2.
			profile.JobTimeout = Convert.ToInt32(configuration.JobTimeout.TotalMinutes);
			profile.ScheduleRunAtTime = configuration.ScheduleRunAtTime;
			profile.ScheduleRunFrequency = Convert.ToInt32(configuration.ScheduleRunFrequency.TotalMinutes);
			profile.Active = configuration.ActiveProfile;

			// affected credentials
			List<int> credentials = new List<int>();

			// allow plugins to store content of new discovery configuration
			foreach (IDiscoveryPlugin iDiscoveryPlugin in DiscoveryHelper.GetOrderedDiscoveryPlugins())
			{
				if (iDiscoveryPlugin is IDiscoveryPluginConfigurationStoreExtension)
				{
					// Credential IDs from all plugins are merged without duplicates, keeping the
					// order in which they first appear.
					List<int> pluginCredentials = ((IDiscoveryPluginConfigurationStoreExtension)iDiscoveryPlugin).StoreDiscoveryConfiguration(configuration);
					foreach (int credentialId in pluginCredentials)
					{
						if (!credentials.Contains(credentialId))
							credentials.Add(credentialId);
					}
				}
			}
			
			// store serialized content
			profile.PluginConfigurations = configuration.PluginConfigurations.ToXml();
				
			profile.SNMPOnly = configuration.DisableICMP;
			
			// Nothing is written until this single Update call; any exception thrown earlier
			// leaves the row unchanged.
			profile.Update();

			return credentials;
		}		

		public List<int> GetAllProfileIDs()
		{
			string sqlCommand = @"SELECT [ProfileID] FROM [dbo].[DiscoveryProfiles]";

			var list = new List<int>();
			using (var cmd = SqlHelper.GetTextCommand(sqlCommand))
			{
				using (var reader = SqlHelper.ExecuteReader(cmd))
				{
					while (reader.Read())
					{
						list.Add(reader.GetInt32(0));
					}
				}
			}
			return list;
		}

		#endregion
	}	
}
