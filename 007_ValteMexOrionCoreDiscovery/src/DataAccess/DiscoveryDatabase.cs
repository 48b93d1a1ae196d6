/*
 * Reads and writes discovery profiles, results and related rows through entry classes with static
 * Insert, Get and Delete methods. GetDiscoveryConfiguration maps a DiscoveryProfileEntry into a
 * DiscoveryConfiguration. StoreDiscoveryConfiguration goes the other way: it replaces the
 * profile's child rows and updates the profile row. GetDiscoveryResultsList groups stored nodes
 * into one DiscoveryResult per profile and can call LoadInterfacesAndVolumesForNode for each node.
 * DeleteProfile first asks plugins to drop their results through DeleteResultsByProfile, then
 * deletes the profile. Several members carry Obsolete with error set, so calling them from
 * non-obsolete code fails to compile.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.Enums;
using ValteMex.Orion.Core.Common.InformationService;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;


namespace ValteMex.Orion.Core.Discovery.DataAccess
{
	public static class DiscoveryDatabase
	{
		private static readonly Log log = new Log();


		/// <summary>
		/// Read once, when the class is first initialized. LoadInterfacesAndVolumesForNode checks
		/// it to decide whether interface rows are queried at all.
		/// </summary>
		public static bool _isInterfaceAllowed = new FeatureManager().AllowInterfaces;


		/// <summary>
		/// Requires a configuration with no ProfileID. It inserts a profile row holding placeholder
		/// values and the serialized plugin configurations, writes the new id back into the
		/// configuration, and then calls StoreDiscoveryConfiguration to fill in the real fields and
		/// child rows.
		/// </summary>
		[Obsolete("This method belongs to old discovery process. Use implementation of IDiscoveryDAL", true)]
		public static int CreateNewConfiguration(DiscoveryConfiguration configuration)
		{
			if (configuration.ProfileID != null)
			{
				throw new ArgumentException("Property configuration.ProfileID has a value.");
			}
			string pluginConfigurations = configuration.PluginConfigurations.ToXml();
			// StoreDiscoveryConfiguration overwrites most of these placeholders, for example Name,
			// Description, EngineID and the timeouts, right after the insert.
			DiscoveryProfileEntry discoveryProfileEntry = DiscoveryProfileEntry.Insert(string.Empty, string.Empty, 0, DateTime.MaxValue, 0, new DiscoveryComplexStatus(DiscoveryStatus.None, string.Empty), Guid.Empty, 0, 0, 0, 0, 0, 0L, false, false, true, false, false, default(DiscoverySelectionMethod), 0, DateTime.MinValue, 0, false, pluginConfigurations);

			if (discoveryProfileEntry == null)
			{
				// A null entry means the insert produced no row, so no id can be handed on.
				throw new Exception("Unable to create profile.");
			}
			configuration.ProfileID = discoveryProfileEntry.ProfileID;
			StoreDiscoveryConfiguration(configuration);

			return discoveryProfileEntry.ProfileID;
		}

		/// <summary>
		/// Throws when no profile has the id. Stored numbers are converted to TimeSpan by unit:
		/// SNMPTimeout and SearchTimeout in milliseconds, RepeatInterval in seconds, JobTimeout and
		/// ScheduleRunFrequency in minutes. The address ranges, subnets, bulk addresses and
		/// credentials that StoreDiscoveryConfiguration writes to separate tables are not read back
		/// here.
		/// </summary>
		public static DiscoveryConfiguration GetDiscoveryConfiguration(int profileID)
		{
			DiscoveryProfileEntry profileByID = DiscoveryProfileEntry.GetProfileByID(profileID);
			if (profileByID == null)
			{
				throw new Exception(string.Format("Requested profile {0} not found.", profileID));
			}

			DiscoveryConfiguration discoveryConfiguration = new DiscoveryConfiguration();
			discoveryConfiguration.PollForESX = profileByID.PollESX;
			// The ESX timeout comes from a global VMware setting, not from the profile row.
			discoveryConfiguration.ESXTimeout = VMwareDAL.GetVMwareEXSAPITimeout();
			discoveryConfiguration.Name = profileByID.Name;
			discoveryConfiguration.Description = profileByID.Description;
			discoveryConfiguration.ProfileID = profileID;
			discoveryConfiguration.EngineID = profileByID.EngineID;
			discoveryConfiguration.Status = profileByID.Status;
			discoveryConfiguration.SnmpRetries = profileByID.SNMPRetries;
			discoveryConfiguration.SnmpTimeout = TimeSpan.FromMilliseconds(profileByID.SNMPTimeout);
			discoveryConfiguration.SearchTimeout = TimeSpan.FromMilliseconds(profileByID.SearchTimeout);
			// Convert.ToInt32 throws OverflowException if the stored value exceeds int range; a
			// stored 3600 becomes one hour.
			discoveryConfiguration.RepeatInterval = TimeSpan.FromSeconds(Convert.ToInt32(profileByID.RepeatInterval));
			discoveryConfiguration.HopCount = profileByID.HopCount;
			discoveryConfiguration.SipSocket = profileByID.SIPPort;
			discoveryConfiguration.LastRun = profileByID.LastRun;
			discoveryConfiguration.JobID = profileByID.JobID;
			discoveryConfiguration.RuntimeInSeconds = profileByID.RuntimeInSeconds;
			discoveryConfiguration.DuplicateNodes = profileByID.DuplicateNodes;
			discoveryConfiguration.OperationallyUp = profileByID.ImportUpInterface;
			discoveryConfiguration.OperationallyDown = profileByID.ImportDownInterface;
			discoveryConfiguration.Shutdown = profileByID.ImportShutdownInterface;
			discoveryConfiguration.SelectionMethod = profileByID.SelectionMethod;
			// Minutes go into the middle constructor argument, so a stored 30 becomes 00:30:00.
			discoveryConfiguration.JobTimeout = new TimeSpan(0, profileByID.JobTimeout, 0);
			discoveryConfiguration.ScheduleRunAtTime = profileByID.ScheduleRunAtTime;
			discoveryConfiguration.ScheduleRunFrequency = new TimeSpan(0, profileByID.ScheduleRunFrequency, 0);
			discoveryConfiguration.ActiveProfile = profileByID.Active;
			discoveryConfiguration.MyAddress = string.Empty;
			discoveryConfiguration.PluginConfigurations = new DiscoveryPluginItems<DiscoveryPluginConfigurationBase>(profileByID.PluginConfigurations);

			return discoveryConfiguration;
		}

		/// <summary>
		/// Requires a non-null configuration whose ProfileID names an existing profile; otherwise
		/// it throws before writing anything. Each child table uses delete-all-then-insert, so
		/// afterwards the stored rows mirror the configuration's lists exactly. Duplicate list
		/// entries are inserted as duplicates.
		/// </summary>
		[Obsolete("This method belongs to old discovery process. Use implementation of IDiscoveryDAL", true)]
		public static void StoreDiscoveryConfiguration(DiscoveryConfiguration configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}
			if (configuration.ProfileID == null)
			{
				throw new ArgumentNullException("configuration.ProfileID");
			}


			DiscoveryProfileEntry profileByID = DiscoveryProfileEntry.GetProfileByID(configuration.ProfileID.Value);
			if (profileByID == null)
			{
				throw new Exception(string.Format("Requested profile {0} not found.", configuration.ProfileID));
			}


			ICollection<DiscoveryProfileSearchRangeEntry> searchRangesByProfile = DiscoveryProfileSearchRangeEntry.GetSearchRangesByProfile(configuration.ProfileID.Value);
			foreach (DiscoveryProfileSearchRangeEntry item in searchRangesByProfile)
			{
				item.Delete();
			}
			// The range begin and end strings are stored as given; nothing here parses them.
			foreach (IPAddressRange range in configuration.AddressRange)
			{
				string strIpFrom = range.RangeBegin;
				string strIpTo = range.RangeEnd;
				DiscoveryProfileSearchRangeEntry.Insert(strIpFrom, strIpTo, configuration.ProfileID.Value);
			}


			ICollection<DiscoveryProfileSubnetEntry> subnetsByProfile = DiscoveryProfileSubnetEntry.GetSubnetsByProfile(configuration.ProfileID.Value);
			foreach (DiscoveryProfileSubnetEntry subnetEntry in subnetsByProfile)
			{
				subnetEntry.Delete();
			}
			foreach (Subnet subnet in configuration.SubnetList)
			{
				DiscoveryProfileSubnetEntry.Insert(configuration.ProfileID.Value, subnet.SubnetIP, subnet.SubnetMask, subnet.Selected);
			}


			ICollection<DiscoveryProfileIPBulkEntry> ipBulkByProfile = DiscoveryProfileIPBulkEntry.GetIPBulkByProfile(configuration.ProfileID.Value);
			foreach (DiscoveryProfileIPBulkEntry bulkEntry in ipBulkByProfile)
			{
				bulkEntry.Delete();
			}
			foreach (string bulk in configuration.BulkList)
			{
				DiscoveryProfileIPBulkEntry.Insert(configuration.ProfileID.Value, bulk);
			}


			profileByID.PollESX = configuration.PollForESX;
			DiscoveryProfileVMwareCredentialsEntry.DeleteVMwareCredentialsByProfile(configuration.ProfileID.Value);
			// The list index is stored with each VMware credential, so reading rows back by index
			// reproduces the list order.
			for (int i = 0; i < configuration.VMwareCredentials.Count; i++)
			{
				DiscoveryProfileVMwareCredentialsEntry.Insert(configuration.ProfileID.Value, i, configuration.VMwareCredentials[i]);
			}


			profileByID.Name = configuration.Name;
			profileByID.Description = configuration.Description;
			profileByID.EngineID = configuration.EngineID;
			profileByID.Status = configuration.Status;
			profileByID.SNMPRetries = (short)configuration.SnmpRetries;
			// TimeSpan.MinValue marks an unset timeout and is stored as 0. Otherwise the
			// milliseconds are rounded to Int16, so 2.5 seconds becomes 2500, and anything above
			// 32767 ms throws OverflowException.
			profileByID.SNMPTimeout = (short)((configuration.SnmpTimeout == TimeSpan.MinValue) ? 0 : Convert.ToInt16(configuration.SnmpTimeout.TotalMilliseconds));
			profileByID.SearchTimeout = (short)((configuration.SearchTimeout == TimeSpan.MinValue) ? 0 : Convert.ToInt16(configuration.SearchTimeout.TotalMilliseconds));
			// The cast truncates fractional seconds, so 90.7 seconds is stored as 90.
			profileByID.RepeatInterval = (long)((configuration.RepeatInterval == TimeSpan.MinValue) ? 0.0 : configuration.RepeatInterval.TotalSeconds);
			// Convert.ToByte throws for a HopCount outside 0 to 255.
			profileByID.HopCount = Convert.ToByte(configuration.HopCount);
			profileByID.SIPPort = configuration.SipSocket;
			profileByID.LastRun = configuration.LastRun;
			profileByID.JobID = configuration.JobID;
			profileByID.RuntimeInSeconds = configuration.RuntimeInSeconds;
			profileByID.DuplicateNodes = configuration.DuplicateNodes;
			profileByID.ImportUpInterface = configuration.OperationallyUp;
			profileByID.ImportDownInterface = configuration.OperationallyDown;
			profileByID.ImportShutdownInterface = configuration.Shutdown;
			profileByID.SelectionMethod = configuration.SelectionMethod;
			// Convert.ToInt32 rounds to the nearest whole minute, with halves going to the even
			// neighbour; 90 seconds is 1.5 minutes and is stored as 2.
			profileByID.JobTimeout = Convert.ToInt32(configuration.JobTimeout.TotalMinutes);
			profileByID.ScheduleRunAtTime = configuration.ScheduleRunAtTime;
			profileByID.ScheduleRunFrequency = Convert.ToInt32(configuration.ScheduleRunFrequency.TotalMinutes);
			profileByID.Active = configuration.ActiveProfile;
			profileByID.PluginConfigurations = configuration.PluginConfigurations.ToXml();
			// The profile row is written only after the range, subnet, bulk and VMware rows have
			// been replaced. An exception in those steps leaves the row unchanged.
			profileByID.Update();


			// Removes every option row currently stored for the profile.
			ICollection<DiscoveryProfileOptionEntry> discoveryOptionsByProfile = DiscoveryProfileOptionEntry.GetDiscoveryOptionsByProfile(configuration.ProfileID.Value);
			foreach (DiscoveryProfileOptionEntry optionEntry in discoveryOptionsByProfile)
			{
				optionEntry.Delete();
			}


			// Both the v1/v2c and the v3 credential links are cleared, because the loop below
			// recreates links for the whole Snmp list.
			ICollection<DiscoveryProfileCredentialsEntry> credentialsByProfile = DiscoveryProfileCredentialsEntry.GetCredentialsByProfile(configuration.ProfileID.Value);
			foreach (DiscoveryProfileCredentialsEntry credentialEntry in credentialsByProfile)
			{
				credentialEntry.Delete();
			}
			ICollection<DiscoveryProfileCredentialsV3Entry> credentialsV3ByProfile = DiscoveryProfileCredentialsV3Entry.GetCredentialsByProfile(configuration.ProfileID.Value);
			foreach (DiscoveryProfileCredentialsV3Entry credentialV3Entry in credentialsV3ByProfile)
			{
				credentialV3Entry.Delete();
			}

			// Each entry's OrderID is renumbered to its list position before saving, so three
			// entries are stored as 0, 1 and 2 whatever they held before.
			if (configuration.Snmp.Count > 0)
			{
				for (int i = 0; i < configuration.Snmp.Count; i++)
				{
					configuration.Snmp[i].OrderID = i;
				}
			}
			foreach (SnmpEntry snmpEntry in configuration.Snmp)
			{
				// v1 and v2 entries store only the Name together with the version, then skip the
				// v3 mapping through continue.
				if (snmpEntry.Version == SNMPVersion.SNMP1 || snmpEntry.Version == SNMPVersion.SNMP2)
				{
					if (snmpEntry.Version == SNMPVersion.SNMP1)
					{
						DiscoveryProfileCredentialsEntry.Insert(configuration.ProfileID.Value, DiscoverySNMPCredentialsEntry.Insert(BaseSNMPCredentials.SnmpVersions.SNMPv1, snmpEntry.Name), snmpEntry.Selected, snmpEntry.OrderID);
					}
					else
					{
						DiscoveryProfileCredentialsEntry.Insert(configuration.ProfileID.Value, DiscoverySNMPCredentialsEntry.Insert(BaseSNMPCredentials.SnmpVersions.SNMPv2c, snmpEntry.Name), snmpEntry.Selected, snmpEntry.OrderID);
					}
					continue;
				}



				// Any other version takes the v3 path. An AuthLevel other than AuthPriv or
				// AuthNoPriv keeps the NoAuthNoPriv default.
				DiscoverySNMPCredentialsV3Entry.AuthenticationLevels authenticationLevels = DiscoverySNMPCredentialsV3Entry.AuthenticationLevels.NoAuthNoPriv;
				switch (snmpEntry.AuthLevel)
				{
					case SnmpAuthenticationLevel.AuthPriv:
						authenticationLevels = DiscoverySNMPCredentialsV3Entry.AuthenticationLevels.AuthPriv;
						break;
					case SnmpAuthenticationLevel.AuthNoPriv:
						authenticationLevels = DiscoverySNMPCredentialsV3Entry.AuthenticationLevels.AuthNoPriv;
						break;
				}
				DiscoverySNMPCredentialsV3Entry.AuthenticationMethods authenticationMethods = DiscoverySNMPCredentialsV3Entry.AuthenticationMethods.None;
				// The auth method is mapped only when AuthLevel is non-zero. An unmatched method
				// leaves None.
				if (snmpEntry.AuthLevel != 0)
				{
					switch (snmpEntry.AuthMethod)
					{
						case SnmpAuthMethod.SHA:
							authenticationMethods = DiscoverySNMPCredentialsV3Entry.AuthenticationMethods.SHA;
							break;
						case SnmpAuthMethod.MD5:
							authenticationMethods = DiscoverySNMPCredentialsV3Entry.AuthenticationMethods.MD5;
							break;
					}
				}
				DiscoverySNMPCredentialsV3Entry.EncryptionMethods encryptionMethods = DiscoverySNMPCredentialsV3Entry.EncryptionMethods.None;
				// Encryption is mapped only for AuthPriv; any other level, or an unmatched privacy
				// method, stores None.
				if (snmpEntry.AuthLevel == SnmpAuthenticationLevel.AuthPriv)
				{
					switch (snmpEntry.PrivMethod)
					{
						case SnmpPrivMethod.AES:
							encryptionMethods = DiscoverySNMPCredentialsV3Entry.EncryptionMethods.AES;
							break;
						case SnmpPrivMethod.AES192:
							encryptionMethods = DiscoverySNMPCredentialsV3Entry.EncryptionMethods.AES192;
							break;
						case SnmpPrivMethod.AES256:
							encryptionMethods = DiscoverySNMPCredentialsV3Entry.EncryptionMethods.AES256;
							break;
						case SnmpPrivMethod.DES:
							encryptionMethods = DiscoverySNMPCredentialsV3Entry.EncryptionMethods.DES;
							break;
					}
				}
				// The inner Insert creates the v3 credential record, and its return value is
				// linked to the profile with the entry's Selected flag and OrderID.
				DiscoveryProfileCredentialsV3Entry.Insert(configuration.ProfileID.Value, DiscoverySNMPCredentialsV3Entry.Insert(snmpEntry.UserName, snmpEntry.Context, snmpEntry.AuthPassword, snmpEntry.PrivPassword, authenticationLevels, authenticationMethods, encryptionMethods, snmpEntry.AuthIsKey, snmpEntry.PrivIsKey), snmpEntry.Selected, snmpEntry.OrderID);
			}
		}

		/// <summary>
		/// Nodes are grouped by ProfileID. The dictionary finds the result for a profile already
		/// seen, while the list keeps first-seen order: nodes from profiles 5, 7, 5 give two
		/// results, profile 5 with two nodes and then 7 with one. Each result's EngineId comes from
		/// the first node seen for that profile. thereIsMoreNodes is set by GetNodesByStatus. A
		/// load failure is rethrown with the status and filter in the message and the original as
		/// inner exception.
		/// </summary>
		public static List<DiscoveryResult> GetDiscoveryResultsList(DiscoveryNodeStatus status, DiscoveryResultsFilterType filterType, object filterValue, bool selectOnlyTopX, out bool thereIsMoreNodes, bool loadInterfacesAndVolumes)
		{
			List<DiscoveryResult> list = new List<DiscoveryResult>();
			Dictionary<int, DiscoveryResult> dictionary = new Dictionary<int, DiscoveryResult>();

			ICollection<DiscoveryNodeEntry> nodesByStatus;
			try
			{
				log.DebugFormat("Start of getting discovery results from database for status: {0}, filter type: {1}, filter: {2}.", status, filterType, (filterValue == null) ? "null" : filterValue);

				nodesByStatus = DiscoveryNodeEntry.GetNodesByStatus(status, filterType, filterValue, selectOnlyTopX, out thereIsMoreNodes);
				log.DebugFormat("End of getting discovery results form database for status: {0}, filter type: {1}, filter: {2}.", status, filterType, (filterValue == null) ? "null" : filterValue);
			}
			catch (Exception innerException)
			{
				throw new Exception(string.Format("Unable to load discovery results from database for status: {0}, filter type: {1}, filter: {2}.", status, filterType, (filterValue == null) ? "null" : filterValue), innerException);
			}
			foreach (DiscoveryNodeEntry item in nodesByStatus)
			{
				if (!dictionary.TryGetValue(item.ProfileID, out DiscoveryResult value))
				{
					value = new DiscoveryResult(item.ProfileID) {
						EngineId = item.EngineID
					};
					dictionary.Add(item.ProfileID, value);
					list.Add(value);
				}

				DiscoveryNode discoveryNode = new DiscoveryNode(item.EngineID, item.ProfileID, item.NodeID, item.Name, item.PrimaryAddress);
				// OID and SystemDescription are assigned only for non-empty values, so otherwise
				// the DiscoveryNode's own values stay.
				if (!string.IsNullOrEmpty(item.SNMPOidString))
				{
					discoveryNode.OID = item.SNMPOidString;
				}
				if (!string.IsNullOrEmpty(item.SNMPDescription))
				{
					discoveryNode.SystemDescription = item.SNMPDescription;
				}
				discoveryNode.NodeStatus = item.NodeStatus;
				discoveryNode.TimeStamp = item.TimeStampDateTime;
				discoveryNode.NewInterfacesCount = item.NewInterfacesCount;
				discoveryNode.NewVolumesCount = item.NewVolumesCount;
				discoveryNode.TotalInterfacesCount = item.TotalInterfacesCount;
				discoveryNode.TotalVolumesCount = item.TotalVolumesCount;
				discoveryNode.ManagedNodeId = item.ManagedNodeID;
				discoveryNode.MachineType = item.MachineType;
				discoveryNode.VendorType = item.Vendor;
				discoveryNode.VendorIcon = item.VendorIcon;

				if (loadInterfacesAndVolumes)
				{
					// This runs separate interface and storage queries for every node, so it is
					// skipped unless the caller asks for it.
					LoadInterfacesAndVolumesForNode(discoveryNode);
				}

				value.DiscoveryNodes.Add(discoveryNode);
			}

			log.DebugFormat("Sending list of discovery results back to BL for status: {0}, filter type: {1}, filter: {2}.", status, filterType, (filterValue == null) ? "null" : filterValue);

			return list;
		}

		/// <summary>
		/// Does nothing when InterfacesVolumesLoaded is already set, so repeated calls do not add
		/// items twice. Ignored items are always excluded. When the node's InputStatus contains
		/// IgnoreKeep, the rows are requested as for new nodes.
		/// </summary>
		public static void LoadInterfacesAndVolumesForNode(DiscoveryNode discNode)
		{
			Guid nodeGuid = discNode.NodeID;
			int profileID = discNode.ProfileID;
			int? managedNodeId = discNode.ManagedNodeId;
			bool includeIgnored = false;
			bool asNewNodes = DiscoveryNodeStatusCompare.Contains(discNode.InputStatus, DiscoveryNodeStatus.IgnoreKeep);
			if (!discNode.InterfacesVolumesLoaded)
			{
				if (_isInterfaceAllowed)
				{
					ICollection<DiscoveryNodePhysicalIfEntry> ifsByNode = DiscoveryNodePhysicalIfEntry.GetIfsByNode(nodeGuid, profileID, managedNodeId, includeIgnored, asNewNodes);
					foreach (DiscoveryNodePhysicalIfEntry item in ifsByNode)
					{
						DiscoveryInterface discoveryInterface = new DiscoveryInterface(item.IfID, item.Type, item.Description, item.OperatingStatus, item.InterfaceStatus, item.IfxName, item.PhysicalAddress, item.IfxAlias);
						// The type description is looked up separately for each interface through
						// DiscoveryDatabaseDAL.
						discoveryInterface.InterfaceTypeDescription = DiscoveryDatabaseDAL.GetInterfaceTypeDescription(discoveryInterface.InterfaceType);
						discNode.Interfaces.Add(discoveryInterface);
					}
				}
				ICollection<DiscoveryNodeStorageEntry> storageByNode = DiscoveryNodeStorageEntry.GetStorageByNode(nodeGuid, profileID, managedNodeId, includeIgnored, asNewNodes);
				foreach (DiscoveryNodeStorageEntry storage in storageByNode)
				{
					// The stored numeric type is cast straight to VolumeType without any range
					// check.
					DiscoveryVolume volume = new DiscoveryVolume(storage.StorageID, (global::ValteMex.Common.Snmp.VolumeType)storage.Type, storage.Description, storage.VolumeStatus);
					discNode.Volumes.Add(volume);
				}
				// The flag is set even when interfaces were skipped because _isInterfaceAllowed
				// was false, so later calls on this node object will not load them.
				discNode.InterfacesVolumesLoaded = true;
			}
		}

		/// <summary>
		/// Returns true when there are no profiles. Otherwise it tries to delete every profile,
		/// keeps going after a failure, and returns false if any delete failed.
		/// </summary>
		[Obsolete("This method belongs to old discovery process.", true)]
		public static bool DeleteAllData()
		{
			ICollection<DiscoveryProfileEntry> allProfiles = DiscoveryProfileEntry.GetAllProfiles();
			if (allProfiles.Count == 0)
			{
				return true;
			}

			bool result = true;
			foreach (DiscoveryProfileEntry item in allProfiles)
			{
				if (!item.Delete())
				{
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// Only plugins implementing IResultManagement are asked to delete. Any exception is logged
		/// and swallowed, so the caller carries on, and plugins after the failing one are not
		/// reached.
		/// </summary>
		public static void DeleteResultsByProfile(int profileID)
		{
			try
			{
				var plugins = DiscoveryHelper.GetOrderedDiscoveryPlugins();
				foreach (var plugin in plugins)
				{
					if (plugin is IResultManagement)
					{
						((IResultManagement)plugin).DeleteResultsForProfile(profileID);
					}
				}
			}
			catch (Exception ex)
			{
				log.Error(string.Format("Exception occured when deleting results for profile {0}", profileID), ex);
			}
		}

		/// <summary>
		/// Plugin results are deleted before the profile row. Because DeleteResultsByProfile
		/// swallows its errors, a failure there does not stop the profile deletion. A null profile,
		/// or a Delete that returns false, throws ArgumentNullException.
		/// </summary>
		public static void DeleteProfile(DiscoveryProfileEntry profile)
		{
			if (profile == null)
			{
				throw new ArgumentNullException("Profile couldn't be null.");
			}

			DeleteResultsByProfile(profile.ProfileID);
			if (!profile.Delete())
			{
				throw new ArgumentNullException(string.Format("Deleting of profile {0} failed.", profile.ProfileID));
			}
		}

		/// <summary>
		/// Inserts the option row when flag and mask share any bit: flag 6 with mask 4 gives 4 and
		/// inserts, while mask 1 gives 0 and skips.
		/// </summary>
		private static void ProcessFlag(int profileID, DiscoveryProfileOption discFlag, int mask, int flag)
		{
			if ((flag & mask) > 0)
			{
				DiscoveryProfileOptionEntry.Insert(profileID, discFlag);
			}
		}
	}
}
