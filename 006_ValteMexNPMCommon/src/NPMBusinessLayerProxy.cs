/*
 * Forwards calls to a remote NPM business layer over a WCF net.tcp channel. For nearly every call,
 * an exception is first handed to a caller-supplied HandleBusinessLayerException delegate and then
 * rethrown unchanged. Static factory methods find a channel by first asking
 * NPMBusinessLayerProxyCache.Current. On a miss they read server names and business layer ports
 * from dbo.Engines, open a channel, and store it back in the cache, either under the engine ID or
 * as the default channel. The engine-specific factory can fall back to the default lookup, which
 * tries the engine on the local machine first and then the other rows in turn. Proxies built from
 * a cached channel hold the same channel object as the cache, so several proxies may share one
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Security;
using ValteMex.NPM.BusinessLayer;
using ValteMex.NPM.Common.Models;
using ValteMex.Orion.Common;
using ValteMex.JobEngine.Contract;
using System.Collections.Specialized;
using ValteMex.Logging;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;

namespace ValteMex.NPM.Common
{
	/// <summary>
	/// Implements INPMBusinessLayer purely by forwarding, so an instance can stand in wherever the
	/// interface is expected. It also implements IDisposable, so it can sit in a using block.
	/// </summary>
	public class NPMBusinessLayerProxy : INPMBusinessLayer, IDisposable
	{
		/// <summary>
		/// One static logger shared by every instance and by the static factory methods; connection
		/// steps are written at debug level, and failures at error or warn level.
		/// </summary>
		private static readonly Log log = new Log();

		/// <summary>
		/// The channel that every wrapper calls into. It is either opened by Connect or taken from
		/// the proxy cache, in which case other proxies and the cache hold the same object. Connect
		/// sets it to null when opening fails, just before rethrowing.
		/// </summary>
		private INPMBusinessLayer npmBusinessLayer;
		/// <summary>
		/// Receives each exception raised by a forwarded call before that exception is rethrown.
		/// Only the host/port constructor rejects a null value here; the channel constructor stores
		/// whatever it is given.
		/// </summary>
		private HandleBusinessLayerException exceptionDelegate;

		#region INPMBusinessLayer members

		#region SYSLOG related methods

		/// <summary>
		/// Returns the syslog severity dictionary exactly as the service sends it. On failure the
		/// exception goes to exceptionDelegate and is then rethrown, which is the shape followed by
		/// the wrappers throughout this class.
		/// </summary>
		public StringDictionary GetSeverities()
		{
			try
			{
				// No local caching: every call goes over the channel, so repeated calls each reach
				// the service.
				return npmBusinessLayer.GetSeverities();
			}
			catch (Exception e)
			{
				// The delegate runs before the rethrow, so it sees the error first; if the
				// delegate throws, its exception replaces the original one for the caller.
				exceptionDelegate(e);
				// A bare throw rethrows the same exception object with its original stack trace,
				// unlike throw e, which would reset the trace to this line.
				throw;
			}
		}

		/// <summary>
		/// Returns the syslog facility dictionary from the service; the pattern is the same as
		/// GetSeverities, with no filtering or defaults added here.
		/// </summary>
		public StringDictionary GetFacilities()
		{
			try
			{
				return npmBusinessLayer.GetFacilities();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Passes all sixteen syslog filter arguments through in their declared order and returns
		/// the service's DataTable. These include the period bounds, maxRecords,
		/// showClearedMessages and limitationIDs. The proxy does not check that periodBegin
		/// precedes periodEnd, that maxRecords is positive, or that the lists are non-null.
		/// </summary>
		public DataTable GetSysLogTable(string netObject, string deviceType, string vendor, string ipAddress, string severityCode, string facilityCode, string messageType, string messagePattern, string tag, DateTime periodBegin, DateTime periodEnd, int maxRecords, bool showClearedMessages, string relatedIP, string relatedMAC, List<int> limitationIDs)
		{
			try
			{
				return npmBusinessLayer.GetSysLogTable(netObject, deviceType, vendor, ipAddress, severityCode, facilityCode, messageType, messagePattern, tag, periodBegin, periodEnd, maxRecords, showClearedMessages, relatedIP, relatedMAC, limitationIDs);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Forwards the message IDs to clear; an empty or null list reaches the service unchanged,
		/// because nothing here inspects it.
		/// </summary>
		public void ClearMessages(List<int> msgIDs)
		{
			try
			{
				npmBusinessLayer.ClearMessages(msgIDs);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Reports whether syslog messages exist on the service side; a channel or service failure
		/// surfaces as a rethrown exception, never as a false result.
		/// </summary>
		public bool AreSyslogMessagesAvailable()
		{
			try
			{
				return npmBusinessLayer.AreSyslogMessagesAvailable();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}
				
		#endregion
		#region NODE RELATED

		/// <summary>
		/// Forwards the page type and the limitation ID list and returns the service's node list;
		/// any filtering by limitation happens remotely.
		/// </summary>
		public List<Node> GetNetworkDevices(NPMPageType pageType, List<int> limitationIDs)
		{
			try
			{
				return npmBusinessLayer.GetNetworkDevices(pageType, limitationIDs);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the device-type dictionary computed by the service for the given limitation IDs,
		/// with keys and values exactly as sent back.
		/// </summary>
		public Dictionary<string, string> GetNetworkDeviceTypes(List<int> limitationIDs)
		{
			try
			{
				return npmBusinessLayer.GetNetworkDeviceTypes(limitationIDs);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the vendor names the service reports for the given limitation IDs; ordering and
		/// duplicates are whatever the service produces.
		/// </summary>
		public List<string> GetAllVendors(List<int> limitationIDs)
		{
			try
			{
				return npmBusinessLayer.GetAllVendors(limitationIDs);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// The deletion happens entirely on the service side; the proxy keeps no node state, so it
		/// has nothing local to update afterwards.
		/// </summary>
		public void DeleteNode(int nodeId)
		{
			try
			{
				npmBusinessLayer.DeleteNode(nodeId);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the service's node/interface table as a DataTable with whatever columns the
		/// service supplies.
		/// </summary>
		public DataTable GetNodesWithInterfaces()
		{
			try
			{
				return npmBusinessLayer.GetNodesWithInterfaces();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}


		/// <summary>
		/// Returns the float the service computes for the node over startDate to endDate; neither
		/// the dates nor their order are checked before the call.
		/// </summary>
		public float GetAvailability(int nodeID, DateTime startDate, DateTime endDate)
		{
			try
			{
				return npmBusinessLayer.GetAvailability(nodeID, startDate, endDate);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the list of node field names from the service.
		/// </summary>
		public List<string> GetNodeFields()
		{
			try
			{
				return npmBusinessLayer.GetNodeFields();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Passes includeMemo straight through; which custom property fields come back is decided
		/// by the service.
		/// </summary>
		public List<string> GetCustomPropertyFields(bool includeMemo)
		{
			try
			{
				return npmBusinessLayer.GetCustomPropertyFields(includeMemo);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the vendor dictionary from the service; unlike GetAllVendors, it takes no
		/// limitation IDs.
		/// </summary>
		public Dictionary<string, string> GetVendors()
		{
			try
			{
				return npmBusinessLayer.GetVendors();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns whatever Node the service call yields rather than the argument, so callers
		/// should use the return value after inserting.
		/// </summary>
		public Node InsertNode(Node node)
		{
			try
			{
				return npmBusinessLayer.InsertNode(node);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Sends the node to the service for update; nothing is returned, so success is signalled
		/// only by the absence of an exception.
		/// </summary>
		public void UpdateNode(Node node)
		{
			try
			{
				npmBusinessLayer.UpdateNode(node);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Fetches one node by ID; the proxy does not handle a missing node specially, so that
		/// outcome is whatever the service returns or throws.
		/// </summary>
		public Node GetNode(int nodeId)
		{
			try
			{
				return npmBusinessLayer.GetNode(nodeId);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// The two flags are forwarded unchanged and tell the service whether to include interfaces
		/// and volumes in the returned node.
		/// </summary>
		public Node GetNodeWithOptions(int nodeId, bool getInterfaces, bool getVolumes)
		{
			try
			{
				return npmBusinessLayer.GetNodeWithOptions(nodeId, getInterfaces, getVolumes);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the full Nodes collection from the service in one call.
		/// </summary>
		public Nodes GetAllNodes()
		{
			try
			{
				return npmBusinessLayer.GetAllNodes();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns node IDs in the order the service sorts them.
		/// </summary>
		public List<int> GetSortedNodeIDs()
		{
			try
			{
				return npmBusinessLayer.GetSortedNodeIDs();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// The synchronous resource listing for a node; BeginListResources together with
		/// GetListResourcesStatus is the polled form of the same kind of request.
		/// </summary>
		public Resources ListResources(Node node)
		{
			try
			{
				return npmBusinessLayer.ListResources(node);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}


		/// <summary>
		/// Returns the Guid the service assigns to the scheduled SNMP job for the node;
		/// executeImmediately is passed through unchanged.
		/// </summary>
		public Guid ScheduleSnmpJobForVMWareESX(int nodeId, bool executeImmediately)
		{
			try
			{
				return npmBusinessLayer.ScheduleSnmpJobForVMWareESX(nodeId, executeImmediately);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}


		/// <summary>
		/// Starts a resource listing and returns its operation Guid; pass that Guid to
		/// GetListResourcesStatus to poll for progress, so this call must come first.
		/// </summary>
		public Guid BeginListResources(Node node)
		{
			try
			{
				return npmBusinessLayer.BeginListResources(node);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Polls a listing started by BeginListResources. An ID that did not come from that call is
		/// forwarded anyway, and the result is whatever the service returns.
		/// </summary>
		public ListResourcesStatus GetListResourcesStatus(Guid listResourcesOperationId)
		{
			try
			{
				return npmBusinessLayer.GetListResourcesStatus(listResourcesOperationId);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}


		/// <summary>
		/// Forwards all ten SNMP connection and credential arguments in their declared order and
		/// returns the service's verdict. The community, key and password strings are passed
		/// exactly as given, including null or empty values.
		/// </summary>
		public bool ValidateSNMP(
			SNMPVersion snmpVersion,
			string ip,
			uint snmpPort,
			string community,
			string authKey,
			SNMPv3AuthType authType,
			SNMPv3PrivacyType privacyType,
			string privacyPassword,
			string context,
			string username)
		{
			try
			{
				return npmBusinessLayer.ValidateSNMP(
					snmpVersion,
					ip,
					snmpPort,
					community,
					authKey,
					authType,
					privacyType,
					privacyPassword,
					context,
					username);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Same as GetValuesAndCountsForNodeProperty but also forwards the filters dictionary, so
		/// the counts come only from nodes the service matches against those filters.
		/// </summary>
		public Dictionary<string, int> GetValuesAndCountsForNodePropertyFiltered(string property, string accountId, Dictionary<string, object> filters)
		{
			try
			{
				return npmBusinessLayer.GetValuesAndCountsForNodePropertyFiltered(property, accountId, filters);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns a value-to-count map for one node property, scoped by accountId on the service
		/// side.
		/// </summary>
		public Dictionary<string, int> GetValuesAndCountsForNodeProperty(string property, string accountId)
		{
			try
			{
				return npmBusinessLayer.GetValuesAndCountsForNodeProperty(property, accountId);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Forwards the culture along with the property and account, so the service can produce
		/// culture-specific values; the proxy does no formatting itself.
		/// </summary>
		public Dictionary<string, int> GetCultureSpecificValuesAndCountsForNodeProperty(string property, string accountId, CultureInfo culture)
		{
			try
			{
				return npmBusinessLayer.GetCultureSpecificValuesAndCountsForNodeProperty(property, accountId, culture);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Passes the filter dictionary and the two include flags through; the flags control
		/// whether interfaces and volumes are attached to the returned nodes.
		/// </summary>
		public Nodes GetNodesFiltered(Dictionary<string, object> filterValues, bool includeInterfaces, bool includeVolumes)
		{
			try
			{
				return npmBusinessLayer.GetNodesFiltered(filterValues, includeInterfaces, includeVolumes);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the vendor-to-icon file name map from the service.
		/// </summary>
		public Dictionary<string, string> GetVendorIconFileNames()
		{
			try
			{
				return npmBusinessLayer.GetVendorIconFileNames();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the distinct values the service finds for the named node field; the field name
		/// is not validated here.
		/// </summary>
		public List<string> GetNodeDistinctValuesForField(string fieldName)
		{
			try
			{
				return npmBusinessLayer.GetNodeDistinctValuesForField(fieldName);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Asks the service whether the node is an ESX host.
		/// </summary>
		public bool IsNodeESX(int nodeId)
		{
			try
			{
				return npmBusinessLayer.IsNodeESX(nodeId);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the service's hardware type for the node.
		/// </summary>
		public NodeHardwareType GetNodeHardwareType(int nodeId)
		{
			try
			{
				return npmBusinessLayer.GetNodeHardwareType(nodeId);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

        /// <summary>
        /// Applies one polling interval to the nodes of the given engine through a single service
        /// call; the interval value is not range-checked here.
        /// </summary>
        public void BulkUpdateNodePollingInterval(int pollInterval, int engineId)
		{
			try
			{
				npmBusinessLayer.BulkUpdateNodePollingInterval(pollInterval, engineId);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}


		/// <summary>
		/// Requests only the named custom properties for the node; the returned dictionary is keyed
		/// however the service builds it.
		/// </summary>
		public Dictionary<string, object> GetNodeCustomProperties(int nodeId, ICollection<string> properties)
		{
			try
			{
				return npmBusinessLayer.GetNodeCustomProperties(nodeId, properties);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}
				
		#endregion
		#region Node Discovery Methods
		/// <summary>
		/// Returns the discovery configuration stored for a profile ID.
		/// </summary>
		public DiscoveryConfiguration GetDiscoveryConfigurationByProfile(int profileID)
		{
			try
			{
				return npmBusinessLayer.GetDiscoveryConfigurationByProfile(profileID);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Removes stored discovery results for a profile on the service; the profile itself is
		/// removed separately by DeleteDiscoveryProfile.
		/// </summary>
		public void DeleteDiscoveryResultsByProfile(int profileID)
		{
			try
			{
				npmBusinessLayer.DeleteDiscoveryResultsByProfile(profileID);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Deletes the discovery profile on the service side.
		/// </summary>
		public void DeleteDiscoveryProfile(int profileID)
		{
			try
			{
				npmBusinessLayer.DeleteDiscoveryProfile(profileID);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Creates a discovery job for an existing profile ID; executeImmediately is forwarded
		/// unchanged.
		/// </summary>
		public void CreateDiscoveryJob(int profileID, bool executeImmediately)
		{
			try
			{
				npmBusinessLayer.CreateDiscoveryJob(profileID, executeImmediately);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the new profile's ID, which is the key that CreateDiscoveryJob,
		/// GetDiscoveryJobProgress, GetDiscoveryResults and the other discovery wrappers take.
		/// </summary>
		public int CreateDiscoveryProfile(DiscoveryConfiguration configuration)
		{
			try
			{
				return npmBusinessLayer.CreateDiscoveryProfile(configuration);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Sends the changed configuration to the service; which profile is updated is decided by
		/// the service from the configuration object.
		/// </summary>
		public void UpdateDiscoveryProfile(DiscoveryConfiguration configuration)
		{
			try
			{
				npmBusinessLayer.UpdateDiscoveryProfile(configuration);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the service's progress report for the profile's discovery job, so it can be
		/// called repeatedly while the job runs.
		/// </summary>
		public DiscoveryJobProgressInfo GetDiscoveryJobProgress(int profileID)
		{
			try
			{
				return npmBusinessLayer.GetDiscoveryJobProgress(profileID);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the discovery results for the profile; these can then be passed to
		/// ImportDiscoveryResults.
		/// </summary>
		public DiscoveryResult GetDiscoveryResults(int profileID)
		{
			try
			{
				return npmBusinessLayer.GetDiscoveryResults(profileID);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}


		/// <summary>
		/// Asks the service to cancel discovery for the profile.
		/// </summary>
		public void CancelDiscovery(int profileID)
		{
			try
			{
				npmBusinessLayer.CancelDiscovery(profileID);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Sends a DiscoveryResult to the service and returns one DiscoveryImportResult entry per
		/// item as the service reports them.
		/// </summary>
		public List<DiscoveryImportResult> ImportDiscoveryResults(DiscoveryResult discoveryResult)
		{
			try
			{
				return npmBusinessLayer.ImportDiscoveryResults(discoveryResult);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}


		/// <summary>
		/// Returns the service's string response for the bulk list; the proxy does not interpret it
		/// or check the list for null.
		/// </summary>
		public string ValidateBulkList(IEnumerable<string> bulkList)
		{
			try
			{
				return npmBusinessLayer.ValidateBulkList(bulkList);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// errorMessage is written by the underlying call; if that call throws, the exception
		/// propagates and the caller gets no usable message from this out parameter.
		/// </summary>
		public List<Subnet> FindRouterSubnets(
			string router,
			List<SnmpEntry> credentials,
			int engineId,
			out string errorMessage)
		{
			try
			{
				return npmBusinessLayer.FindRouterSubnets(router, credentials, engineId, out errorMessage);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the license count reported by the service.
		/// </summary>
		public int GetLicenseCount()
		{
			try
			{
				return npmBusinessLayer.GetLicenseCount();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Triggers the service's profile timeout check; nothing is returned.
		/// </summary>
		public void ValidateProfilesTimeout()
		{
			try
			{
				npmBusinessLayer.ValidateProfilesTimeout();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}
		#endregion

		#region Node Management Functions

        #region SNMPTA
		/// <summary>
		/// Looks up one OID by its string value on the service.
		/// </summary>
		public Oid GetOid(string oidValue)
		{
			try
			{
				return npmBusinessLayer.GetOid(oidValue);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the child OIDs the service finds under the given parent OID string.
		/// </summary>
		public Oids GetChildOids(string parentOid)
		{
			try
			{
				return npmBusinessLayer.GetChildOids(parentOid);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Forwards both search strings and returns the matching OIDs from the service.
		/// </summary>
		public Oids GetSearchingOidsByDescription(string searchCriteria, string searchMIBsCriteria)
		{
			try
			{
				return npmBusinessLayer.GetSearchingOidsByDescription(searchCriteria, searchMIBsCriteria);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}

		}

		/// <summary>
		/// Searches OIDs by name on the service side.
		/// </summary>
		public Oids GetSearchingOidsByName(string searchCriteria)
		{
			try
			{
				return npmBusinessLayer.GetSearchingOidsByName(searchCriteria);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the service's icon map as MemoryStreams keyed by string; the proxy does not
		/// open, read or reset the streams.
		/// </summary>
		public Dictionary<string, MemoryStream> GetIcons()
		{
			try
			{
				return npmBusinessLayer.GetIcons();
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the icon stream the service yields for the given OID string.
		/// </summary>
		public MemoryStream GetIcon(string oid)
		{
			try
			{
				return npmBusinessLayer.GetIcon(oid);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// response is filled by the service call; the bool result is passed back unchanged, and on
		/// an exception the out value should not be relied on.
		/// </summary>
		public bool SNMPQuery(string netObject, string oid, string snmpGetType, out Dictionary<string, string> response)
		{
			try
			{
				return npmBusinessLayer.SNMPQuery(netObject, oid, snmpGetType, out response);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}

		/// <summary>
		/// Returns the nested column dictionary the service builds for the table OID on the given
		/// net object.
		/// </summary>
		public Dictionary<string, Dictionary<string, string>> GetColumns(string tableOID, string netObject)
		{
			try
			{
				return npmBusinessLayer.GetColumns(tableOID, netObject);
			}
			catch (Exception e)
			{
				exceptionDelegate(e);
				throw;
			}
		}
         #endregion
		#endregion
		#endregion


		#region BusinessLayer Connection handling
		/// <summary>
		/// Convenience overload that always allows falling back to the default business layer when
		/// the engine-specific connection fails.
		/// </summary>
		public static NPMBusinessLayerProxy CreateNPMBusinessLayerProxy(HandleBusinessLayerException exceptionHandler, int engineId)
		{
			return CreateNPMBusinessLayerProxy(exceptionHandler, engineId, true);
		}

		/// <summary>
		/// Returns a proxy for one engine in this order: a cached channel for engineId, then a
		/// fresh connection to the host and port read from dbo.Engines. If that fails and
		/// fallbackToAny is true, it falls back to the default-channel overload. Only a channel
		/// opened here for the engine is cached under engineId; a channel obtained through the
		/// fallback is not.
		/// </summary>
		public static NPMBusinessLayerProxy CreateNPMBusinessLayerProxy(HandleBusinessLayerException exceptionHandler, int engineId, bool fallbackToAny)
		{
			// The shared proxy cache instance; it is indexed by engine ID and also holds a
			// separate default channel.
			NPMBusinessLayerProxyCache proxyCache = NPMBusinessLayerProxyCache.Current;

			// A non-null entry means a channel for this engine was stored earlier by a successful
			// connect. It is reused without checking whether the channel is still open.
			INPMBusinessLayer npmBusinessLayer = proxyCache[engineId];
			if (npmBusinessLayer != null)
			{
				log.Debug("Business layer opened channel returned from cache");
				return new NPMBusinessLayerProxy(npmBusinessLayer, exceptionHandler);
			}

			log.Debug("Start creating business layer specific engine ID");

			string host;
			string port;

			try
			{
				// Both start empty, so if no row matches they stay empty and the constructor later
				// rejects them.
				host = string.Empty;
				port = string.Empty;

				// Selects either the engine with the given ID, or an engine whose ServerType
				// contains Hot-Standby followed by Active and also contains that engine's
				// ServerName. TOP 1 with ORDER BY ServerType means that when several rows match,
				// the row whose ServerType sorts first wins.
				using (var cmd = SqlHelper.GetTextCommand("select Top 1 ServerName, BusinessLayerPort from dbo.Engines where EngineId = @engineId or (ServerType like '%Hot-Standby%Active%' and ServerType like '%' + (select ServerName from dbo.Engines where EngineId = @engineId ) + '%') order by servertype "))
				{
					// The engine ID is bound as an int parameter and used twice in the query
					// through the same @engineId name.
					cmd.Parameters.Add("@engineId", SqlDbType.Int).Value = engineId;

					using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
					{
						// Only the first row is read; no row leaves host and port empty.
						if (reader.Read())
						{
							host = DatabaseFunctions.GetString(reader, "ServerName");
							// The port column is read as an int and turned into a string, because
							// the connection path builds the endpoint address from strings.
							port = DatabaseFunctions.GetInt32(reader, "BusinessLayerPort").ToString();
							log.Debug(string.Format("Reading params from the database: host = {0} port = {1}", host, port));
						}
					}
				}
				try
				{
					// Builds a proxy and opens the channel; the cache entry is written only after
					// this returns, so a failed connect never caches anything.
					var businessLayer = TryToConnect(host, port, exceptionHandler);
					// Caching the channel means later calls for the same engine ID skip both the
					// database query and the connect.
					proxyCache[engineId] = businessLayer.npmBusinessLayer;
					return businessLayer;
				}
				catch
				{
					// Any failure ends here, including the ArgumentException the constructor
					// throws when no row was found. Example: engine 7 has no matching row, so host
					// is empty and TryToConnect throws. With fallbackToAny true, the
					// default-channel overload runs; with false, the original exception reaches
					// the caller.
					if (fallbackToAny)
						return CreateNPMBusinessLayerProxy(exceptionHandler);
					else
						throw;
				}
				
			}
			finally
			{
				// Runs on success and on failure, so this message marks the end of the attempt in
				// either case.
				log.Debug("Finish creating business layer");
			}
		}

		/// <summary>
		/// If connection fails, it will try to connect using host and port from database
		/// </summary>
		/// <returns>NPMBusinessLayerProxy</returns>
		public static NPMBusinessLayerProxy CreateNPMBusinessLayerProxy(HandleBusinessLayerException exceptionHandler)
		{
			NPMBusinessLayerProxyCache proxyCache = NPMBusinessLayerProxyCache.Current;

			// Reused without checking its state, just like the per-engine cache entry.
			INPMBusinessLayer npmBusinessLayer = proxyCache.DefaultChannel;
			if (npmBusinessLayer != null)
			{
				log.Debug("Business layer opened channel returned from cache");
				return new NPMBusinessLayerProxy(npmBusinessLayer, exceptionHandler);
			}

			log.Debug("Start creating business layer");

			string host;
			string port;

			try
			{
				// Empty unless at least one row is read, in which case they are set from the first
				// entry after sorting.
				host = string.Empty;
				port = string.Empty;

				// Parallel collections: hosts[i] pairs with ports[i], so every reorder must move
				// both together, as the swap below does.
				StringCollection hosts = new StringCollection();
				StringCollection ports = new StringCollection();

				log.Debug("Reading from the database");
				// Reads every engine whose ServerType is exactly Primary or contains Hot-Standby
				// followed by Active; rows arrive in whatever order the database returns them.
				using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT ServerName, BusinessLayerPort FROM dbo.Engines WHERE ServerType = 'Primary' or ServerType like '%Hot-Standby%Active%'"))
				{
					using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
					{
						while (reader.Read())
						{
							hosts.Add(DatabaseFunctions.GetString(reader, "ServerName"));
							ports.Add(DatabaseFunctions.GetInt32(reader, "BusinessLayerPort").ToString());
						}
					}
				}
				log.Debug("Done reading from the database");

				// Moves the first row whose server name equals this machine's name to index 0 by
				// swapping. Example: rows [A, B, LOCAL] become [LOCAL, B, A], with the ports
				// swapped the same way.
				for (int i = 0; i < hosts.Count; i++)
				{
					// The comparison ignores case but requires the whole name to match
					// Environment.MachineName, so a row holding a fully qualified name or an IP
					// address is not treated as local.
					if (hosts[i].Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
					{
						log.DebugFormat("Trying local engine {0}:{1} first.", hosts[i], ports[i]);
						// move local engine to the beginning
						string hostTmp = hosts[0];
						string portTmp = ports[0];
						hosts[0] = hosts[i];
						ports[0] = ports[i];
						hosts[i] = hostTmp;
						ports[i] = portTmp;
						// Stops at the first match, so only one local row is moved.
						break;
					}
				}

				log.Debug("Done sorting hosts");

				if (hosts.Count > 0)
				{
					// Remembers the first entry, local if one was found, for the final attempt
					// after the loop.
					host = hosts[0];
					port = ports[0];
				}

				// Tries each engine in sorted order; the first channel that opens is cached as the
				// default and returned.
				for (int i = 0; i < hosts.Count; i++)
				{
					try
					{
						log.DebugFormat("Connect attempt: {0}", i);
						var businessLayer = TryToConnect(hosts[i], ports[i], exceptionHandler);
						proxyCache.DefaultChannel = businessLayer.npmBusinessLayer;
						return businessLayer;
					}
					catch
					{
						// The failure is logged and swallowed so the loop moves on to the next
						// engine.
						log.Debug(string.Format("Cannot connect to business layer with host={0} and port={1}", hosts[i], ports[i]));
						if (i < hosts.Count)
						{
							log.Debug("Trying to connect to another business layer");
						}
					}
				}
				log.Debug("Final TryToConnect call");
				// Runs only when every attempt in the loop failed or there were no rows. It
				// retries the first host outside any catch so its exception reaches the caller.
				// Example: two hosts that both fail give three attempts, with the first host tried
				// twice. With no rows, host is empty and the constructor throws ArgumentException.
				return TryToConnect(host, port, exceptionHandler);
			}
			finally
			{
				// Logged whether a proxy is returned or an exception escapes.
				log.Debug("Finish creating business layer");
			}
		}

		/// <summary>
		/// Logs whether host and port are present and then always builds the proxy. Empty values
		/// are not stopped here; the constructor's checks throw for them.
		/// </summary>
		private static NPMBusinessLayerProxy TryToConnect(string host, string port, HandleBusinessLayerException exceptionHandler)
		{
			log.DebugFormat("Trying to connect to {0}:{1}", host, port);

			if (String.IsNullOrEmpty(host))
			{
				log.Error("Can not get host from the database");
			}
			else
			{
				log.Debug(string.Format("host = {0}", host));
			}

			if (string.IsNullOrEmpty(port))
			{
				log.Error("Can not get port from the database");
			}
			else
			{
				log.Debug(string.Format("port = {0}", port));
			}

			return new NPMBusinessLayerProxy(host, port, exceptionHandler);
		}

		/// <summary>
		/// Validates the arguments in order: host, then port, then the delegate. It then stores the
		/// delegate and opens the channel through Connect. If Connect throws, the exception leaves
		/// the constructor and no instance reaches the caller.
		/// </summary>
		public NPMBusinessLayerProxy(string host, string port, HandleBusinessLayerException exceptionDelegate)
		{
			// A null host gives ArgumentNullException and an empty host gives ArgumentException;
			// the port is checked the same way next.
			if (host == null)
				throw new ArgumentNullException("host");
			if (host.Length == 0)
				throw new ArgumentException("host is empty", "host");
			if (port == null)
				throw new ArgumentNullException("port");
			if (port.Length == 0)
				throw new ArgumentException("port is empty", "port");

			// This path insists on a delegate, because every wrapper invokes it on failure.
			if (exceptionDelegate == null)
				throw new ArgumentNullException("exceptionDelegate");

			this.exceptionDelegate = exceptionDelegate;

			// NPMError.Messages is set through the type, so the assignment affects all instances.
			// Both constructors make it, so it is set whichever path built the proxy.
			NPMError.Messages = NPMMessages.ResourceManager;
			// Connect must run after the delegate is stored, because the delegate is needed as
			// soon as the proxy is used.
			Connect(host, port);
		}


		/// <summary>
		/// Used for cached channels. It performs no null checks and does not open the channel, so
		/// it expects a channel that is already open and usable.
		/// </summary>
		public NPMBusinessLayerProxy(INPMBusinessLayer channel, HandleBusinessLayerException exceptionDelegate)
		{
			this.exceptionDelegate = exceptionDelegate;
			NPMError.Messages = NPMMessages.ResourceManager;

			npmBusinessLayer = channel;
		}

		/// <summary>
		/// Builds a factory for host and port, creates a channel and opens it. On failure it aborts
		/// the factory, clears npmBusinessLayer and rethrows. Being public, it also replaces the
		/// channel on an existing instance.
		/// </summary>
		public void Connect(string host, string port)
		{
			log.Debug("Connecting");
			bool success = false;
			try
			{
				log.Debug("Creating channel factory");
				// The factory carries the binding, the endpoint address and the client and service
				// credential settings used for the channel.
				ChannelFactory<INPMBusinessLayer> channelFactory = MakeTcpChannelFactory(host, port);
				log.Debug("Done creating channel factory");
				// CreateChannel only builds the proxy object; no connection is made until Open is
				// called on it.
				npmBusinessLayer = channelFactory.CreateChannel();
				log.Debug("Done creating channel");
				try
				{
					((ICommunicationObject)npmBusinessLayer).Open();
					log.Debug("Channel opened");
				}
				catch (Exception e)
				{
					// Reached when Open fails, for example when the host cannot be reached or
					// security negotiation fails; the exception is logged before cleanup.
					log.DebugFormat("Caught Exception {0}", e);
					try
					{
						if (channelFactory != null)
						{
							// Abort tears the factory down at once without a graceful close, which
							// suits a factory whose channel never opened.
							channelFactory.Abort();
						}
					}
					catch (Exception)
					{
						log.DebugFormat("Caught Exception while aborting {0}", e);
					}
					// Clears the field so the instance does not keep a channel that never opened.
					npmBusinessLayer = null;
					// Rethrows the original Open failure to the constructor or to the direct
					// caller.
					throw;
				}
				// Set only after Open succeeds, so the finally block warns on every failure path,
				// including a failure while the factory is being built.
				success = true;
			}
			finally
			{
				// The warning adds a log line but does not swallow the exception, which still
				// propagates.
				if (!success)
				{
					log.WarnFormat("An error occured when connecting to the communication channel.");
				}
			}
		}

		/// <summary>
		/// Does nothing, so the channel this proxy uses stays open after disposal, and a cached
		/// copy of it stays usable by other proxies.
		/// </summary>
		public void Dispose()
		{

		}

		/// <summary>
		/// Creates channel factory to communicate with business layer using TCP protocol.
		/// </summary>
		/// <param name="host">Host name.</param>
		/// <param name="port">Port to connect to.</param>
		/// <returns>Channel factory.</returns>
		private static ChannelFactory<INPMBusinessLayer> MakeTcpChannelFactory(string host, string port)
		{
			log.Debug("Creating binding");
			// The binding is loaded by name from the application's WCF configuration, so that
			// configuration must define a NetTcpBinding with this name.
			NetTcpBinding binding = new NetTcpBinding("NPM.WindowsClientOverTcp.ToOrionBusinessLayer");
			log.Debug("Done creating binding");

			// create address
			string businessLayerReference = string.Format(
												@"net.tcp://{0}:{1}/orion/npm/businesslayer",
												host,
												port);

			log.DebugFormat("Channel created to {0}", businessLayerReference);

			// The endpoint address is built from the host and port strings exactly as given,
			// followed by the fixed /orion/npm/businesslayer path.
			EndpointAddress address = new EndpointAddress(new Uri(businessLayerReference));

			// get channel factory
			ChannelFactory<INPMBusinessLayer> cf = new ChannelFactory<INPMBusinessLayer>(binding, address);

			// The user name credential is the host name, and the password comes from
			// MessageUtilities.GetPassword for the same host, so both depend only on which host is
			// being reached.
			cf.Credentials.UserName.UserName = host;
			cf.Credentials.UserName.Password = MessageUtilities.GetPassword(host);

			X509ChainPolicy chainVerificationPolicy = new X509ChainPolicy();
			chainVerificationPolicy.VerificationFlags =
				X509VerificationFlags.IgnoreNotTimeValid |
				X509VerificationFlags.AllowUnknownCertificateAuthority;

			cf.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
			cf.Credentials.ServiceCertificate.Authentication.CustomCertificateValidator = System.IdentityModel.Selectors.X509CertificateValidator.CreateChainTrustValidator(true, chainVerificationPolicy);
			log.Debug("Returning channel factory");
			return cf;
		}
		#endregion

        /// <summary>
        /// Returns the job engine list from the service; Invoke on the delegate is the same call as
        /// exceptionDelegate(e) in the earlier wrappers.
        /// </summary>
        public List<ValteMex.NPM.Common.Models.JobEngineInfo> EnumerateJobEngines()
        {
            try
            {
                return this.npmBusinessLayer.EnumerateJobEngines();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the engine information for one engine ID.
        /// </summary>
        public ValteMex.NPM.Common.Models.JobEngineInfo GetEngine(int engineId)
        {
            try
            {
                return this.npmBusinessLayer.GetEngine(engineId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Same lookup as GetEngine, but the service also fills in the engine's polling settings.
        /// </summary>
        public ValteMex.NPM.Common.Models.JobEngineInfo GetEngineWithPollingSettings(int engineId)
        {
            try
            {
                return this.npmBusinessLayer.GetEngineWithPollingSettings(engineId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the engine ID that the service maps the net object string to; this is the same
        /// kind of ID that CreateNPMBusinessLayerProxy takes for engine-specific connections.
        /// </summary>
        public int GetEngineIdForNetObject(string netObject)
        {
            try
            {
                return this.npmBusinessLayer.GetEngineIdForNetObject(netObject);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the service's polling engine status for the engine this channel reaches.
        /// </summary>
        public ValteMex.NPM.Common.Models.PollingEngineStatus GetCurrentPollingEngineStatus()
        {
            try
            {
                return this.npmBusinessLayer.GetCurrentPollingEngineStatus();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Asks the service to poll the given net object now; the ID string is not parsed or
        /// validated here.
        /// </summary>
        public void PollNow(string netObjectId)
        {
            try
            {
                this.npmBusinessLayer.PollNow(netObjectId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Asks the service to rediscover the given net object.
        /// </summary>
        public void Rediscover(string netObjectId)
        {
            try
            {
                this.npmBusinessLayer.Rediscover(netObjectId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Tells the service to reload its settings from the database.
        /// </summary>
        public void RefreshSettingsFromDatabase()
        {
            try
            {
                this.npmBusinessLayer.RefreshSettingsFromDatabase();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// The four intervals go through in this exact order: node, interface, volume, rediscovery.
        /// Swapping arguments at a call site is not caught, because all four are ints.
        /// </summary>
        public void ApplyPollingIntervals(int nodePollInterval, int interfacePollInterval, int volumePollInterval, int rediscoveryInterval)
        {
            try
            {
                this.npmBusinessLayer.ApplyPollingIntervals(nodePollInterval, interfacePollInterval, volumePollInterval, rediscoveryInterval);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Same as ApplyPollingIntervals but for the three statistics polling intervals, again
        /// ordered node, interface, volume.
        /// </summary>
        public void ApplyStatPollingIntervals(int nodePollInterval, int interfacePollInterval, int volumePollInterval)
        {
            try
            {
                this.npmBusinessLayer.ApplyStatPollingIntervals(nodePollInterval, interfacePollInterval, volumePollInterval);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Asks the service to shut down the net object administratively.
        /// </summary>
        public void AdministrativelyShutDown(string netObjectId)
        {
            try
            {
                this.npmBusinessLayer.AdministrativelyShutDown(netObjectId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// The counterpart of AdministrativelyShutDown for the same kind of net object ID.
        /// </summary>
        public void AdministrativelyEnable(string netObjectId)
        {
            try
            {
                this.npmBusinessLayer.AdministrativelyEnable(netObjectId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Forwards the power level as given; the proxy does not check its range.
        /// </summary>
        public void EnergyWiseSetInterfacePowerLevel(string netObjectId, int level)
        {
            try
            {
                this.npmBusinessLayer.EnergyWiseSetInterfacePowerLevel(netObjectId, level);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the web server name, IP address and port to the service in that order.
        /// </summary>
        public void UpdateWebsiteInfo(string serverName, string ipAddress, int port)
        {
            try
            {
                this.npmBusinessLayer.UpdateWebsiteInfo(serverName, ipAddress, port);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the site address string from the service.
        /// </summary>
        public string GetSiteAddress()
        {
            try
            {
                return this.npmBusinessLayer.GetSiteAddress();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Reports whether the service says HTTPS is used.
        /// </summary>
        public bool IsHttpsUsed()
        {
            try
            {
                return this.npmBusinessLayer.IsHttpsUsed();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns every external website record from the service.
        /// </summary>
        public ExternalWebsites GetExternalWebsites()
        {
            try
            {
                return this.npmBusinessLayer.GetExternalWebsites();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns one external website by ID.
        /// </summary>
        public ExternalWebsite GetExternalWebsite(int id)
        {
            try
            {
                return this.npmBusinessLayer.GetExternalWebsite(id);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the ID the service assigns to the new site, which is the key that
        /// GetExternalWebsite and DeleteExternalWebsite take.
        /// </summary>
        public int CreateExternalWebsite(ExternalWebsite site)
        {
            try
            {
                return this.npmBusinessLayer.CreateExternalWebsite(site);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the modified site to the service; the record is identified from the object itself.
        /// </summary>
        public void UpdateExternalWebsite(ExternalWebsite site)
        {
            try
            {
                this.npmBusinessLayer.UpdateExternalWebsite(site);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes the external website with the given ID on the service.
        /// </summary>
        public void DeleteExternalWebsite(int id)
        {
            try
            {
                this.npmBusinessLayer.DeleteExternalWebsite(id);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Adds the menu item to the named menubar on the service.
        /// </summary>
        public void AddNewWebMenuItemToMenubar(WebMenuItem item, string menubarName)
        {
            try
            {
                this.npmBusinessLayer.AddNewWebMenuItemToMenubar(item, menubarName);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Items are matched by their link string, so all menu changes through this proxy depend on
        /// the link staying stable.
        /// </summary>
        public void DeleteWebMenuItemByLink(string link)
        {
            try
            {
                this.npmBusinessLayer.DeleteWebMenuItemByLink(link);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Renames the item found by link; the argument order is new name, new description, then
        /// link.
        /// </summary>
        public void RenameWebMenuItemByLink(string newName, string newDescription, string link)
        {
            try
            {
                this.npmBusinessLayer.RenameWebMenuItemByLink(newName, newDescription, link);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the trap type names from the service.
        /// </summary>
        public List<string> GetTrapTypes()
        {
            try
            {
                return this.npmBusinessLayer.GetTrapTypes();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the community strings the service reports.
        /// </summary>
        public List<string> GetCommunities()
        {
            try
            {
                return this.npmBusinessLayer.GetCommunities();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Passes the nine trap filter arguments through in their declared order; the period bounds
        /// and maxRecords are not checked before the call.
        /// </summary>
        public DataTable GetTrapTable(int nodeID, string machineType, string trapType, string sourceIpAddr, string community, DateTime periodBegin, DateTime periodEnd, int maxRecords, List<int> limitationIDs)
        {
            try
            {
                return this.npmBusinessLayer.GetTrapTable(nodeID, machineType, trapType, sourceIpAddr, community, periodBegin, periodEnd, maxRecords, limitationIDs);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Reports whether traps exist on the service side; failures surface as exceptions.
        /// </summary>
        public bool AreTrapsAvailable()
        {
            try
            {
                return this.npmBusinessLayer.AreTrapsAvailable();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns alert entries as key/value pairs in the order the service sends them.
        /// </summary>
        public List<KeyValuePair<string, string>> GetAlertList()
        {
            try
            {
                return this.npmBusinessLayer.GetAlertList();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Forwards the alert filters, the record limit, the acknowledged flag and the limitation
        /// IDs, and returns the service's table.
        /// </summary>
        public DataTable GetAlertTable(string netObject, string deviceType, string alertID, int maxRecords, bool showAcknowledged, List<int> limitationIDs)
        {
            try
            {
                return this.npmBusinessLayer.GetAlertTable(netObject, deviceType, alertID, maxRecords, showAcknowledged, limitationIDs);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Acknowledges the alerts identified by their key strings on behalf of accountID.
        /// </summary>
        public void AcknowledgeAlertsAction(List<string> alertKeys, string accountID)
        {
            try
            {
                this.npmBusinessLayer.AcknowledgeAlertsAction(alertKeys, accountID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        #region Pollers Management

        /// <summary>
        /// Returns the ID the service assigns to the inserted poller, which is the key used by
        /// GetPoller and DeletePoller.
        /// </summary>
        public int InsertPoller(Poller poller)
        {
            try
            {
                return this.npmBusinessLayer.InsertPoller(poller);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes the poller with the given ID.
        /// </summary>
        public void DeletePoller(int pollerID)
        {
            try
            {
                this.npmBusinessLayer.DeletePoller(pollerID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the poller with the given ID.
        /// </summary>
        public Poller GetPoller(int pollerID)
        {
            try
            {
                return this.npmBusinessLayer.GetPoller(pollerID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the pollers attached to a node.
        /// </summary>
        public Pollers GetPollersForNode(int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetPollersForNode(nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the pollers attached to an interface.
        /// </summary>
        public Pollers GetPollersForInterface(int interfaceId)
        {
            try
            {
                return this.npmBusinessLayer.GetPollersForInterface(interfaceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }
        #endregion
        #region Custom Pollers

        #region Get* methods

        /// <summary>
        /// Returns every custom poller from the service, unsorted by the proxy.
        /// </summary>
        public CustomPollers GetAllCustomPollers()
        {
            try
            {
                return this.npmBusinessLayer.GetAllCustomPollers();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Forwards the sort direction string and the net object prefix; what values they accept is
        /// decided by the service.
        /// </summary>
        public CustomPollers GetAllCustomPollersSorted(string sortDirection, string netObjectPrefix)
        {
            try
            {
                return this.npmBusinessLayer.GetAllCustomPollersSorted(sortDirection, netObjectPrefix);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the service's time multiplier for the custom poller.
        /// </summary>
        public double GetTimeMultiplier(Guid customPollerID)
        {
            try
            {
                return this.npmBusinessLayer.GetTimeMultiplier(customPollerID);
            }

            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Maps a parser ID to its name; GetCustomPollerParserId performs the reverse lookup.
        /// </summary>
        public string GetCustomPollerParserName(string customPollerParserID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerParserName(customPollerParserID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this wrapper has no try/catch, so a failure propagates directly
        /// and exceptionDelegate never sees it.
        /// </summary>
        public CustomPollers GetCurrentCustomPollersAssigned(int NodeId, int InterfaceId)
        {
            return this.npmBusinessLayer.GetCurrentCustomPollersAssigned(NodeId, InterfaceId);
        }

        /// <summary>
        /// Maps a parser name to its ID, the reverse of GetCustomPollerParserName.
        /// </summary>
        public string GetCustomPollerParserId(string parserName)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerParserId(parserName);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Returns the enumeration values defined for the custom poller.
        /// </summary>
        public CustomPollerEnums GetCustomPollerEnums(Guid customPollerId)
        {

            try
            {
                return this.npmBusinessLayer.GetCustomPollerEnums(customPollerId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        #endregion

        #region WebResource methods

        #region Get methods

        /// <summary>
        /// Returns the chart resources the service finds for the view ID.
        /// </summary>
        public WebResources GetChartResources(int viewID)
        {
            try
            {
                return this.npmBusinessLayer.GetChartResources(viewID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the tabular resources for the view ID.
        /// </summary>
        public WebResources GetTabularResources(int viewID)
        {
            try
            {
                return this.npmBusinessLayer.GetTabularResources(viewID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the gauge resources for the view ID.
        /// </summary>
        public WebResources GetGaugeResources(int viewID)
        {
            try
            {
                return this.npmBusinessLayer.GetGaugeResources(viewID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Returns the summary and details views from the service.
        /// </summary>
        public Views GetSummaryDetailsViews()
        {
            try
            {
                return this.npmBusinessLayer.GetSummaryDetailsViews();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }
        #endregion

        #region Create + Update methods
        /// <summary>
        /// Returns the new resource's ID, which is the ID the property and delete methods below
        /// take.
        /// </summary>
        public int InsertNewResource(WebResource resource, int viewID)
        {
            try
            {
                return this.npmBusinessLayer.InsertNewResource(resource, viewID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the poller ID that the service reads from the resource's properties.
        /// </summary>
        public string GetPollerIDFromProperties(int resourceID)
        {
            try
            {
                return this.npmBusinessLayer.GetPollerIDFromProperties(resourceID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Adds one property to the resource; the name and value are passed as strings without
        /// checks.
        /// </summary>
        public void InsertNewResourcePropertie(int resourceID, string propertyName, string propertyValue)
        {
            try
            {
                this.npmBusinessLayer.InsertNewResourcePropertie(resourceID, propertyName, propertyValue);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Updates one property on the resource by name.
        /// </summary>
        public void UpdateResourcePropertie(int resourceID, string propertyName, string propertyValue)
        {
            try
            {
                this.npmBusinessLayer.UpdateResourcePropertie(resourceID, propertyName, propertyValue);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        #endregion

        #region Delete methods
        /// <summary>
        /// Deletes the resource on the service side.
        /// </summary>
        public void DeleteResource(int resourceId)
        {
            try
            {
                this.npmBusinessLayer.DeleteResource(resourceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Removes the resource's properties; the resource itself is removed by DeleteResource.
        /// </summary>
        public void DeleteResourceProperties(int resourceId)
        {
            try
            {
                this.npmBusinessLayer.DeleteResourceProperties(resourceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        #endregion
        #endregion


        /// <summary>
        /// Returns the custom pollers for one interface; the node and summary variants follow.
        /// </summary>
        public CustomPollers GetInterfaceCustomPollers(int interfaceId)
        {
            try
            {
                return this.npmBusinessLayer.GetInterfaceCustomPollers(interfaceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Node-scoped counterpart of GetInterfaceCustomPollers.
        /// </summary>
        public CustomPollers GetNodeCustomPollers(int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetNodeCustomPollers(nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// The summary-scoped set, with no node or interface argument.
        /// </summary>
        public CustomPollers GetSummaryCustomPollers()
        {
            try
            {
                return this.npmBusinessLayer.GetSummaryCustomPollers();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Counter-type custom pollers for an interface.
        /// </summary>
        public CustomPollers GetInterfaceCounterCustomPollers(int interfaceId)
        {
            try
            {
                return this.npmBusinessLayer.GetInterfaceCounterCustomPollers(interfaceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Counter-type custom pollers for a node.
        /// </summary>
        public CustomPollers GetNodeCounterCustomPollers(int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetNodeCounterCustomPollers(nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Counter-type custom pollers at summary scope.
        /// </summary>
        public CustomPollers GetSummaryCounterCustomPollers()
        {
            try
            {
                return this.npmBusinessLayer.GetSummaryCounterCustomPollers();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Tabular custom pollers for an interface.
        /// </summary>
        public CustomPollers GetInterfaceTabularCustomPollers(int interfaceId)
        {
            try
            {
                return this.npmBusinessLayer.GetInterfaceTabularCustomPollers(interfaceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Tabular custom pollers for a node.
        /// </summary>
        public CustomPollers GetNodeTabularCustomPollers(int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetNodeTabularCustomPollers(nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Tabular custom pollers at summary scope.
        /// </summary>
        public CustomPollers GetSummaryTabularCustomPollers()
        {
            try
            {
                return this.npmBusinessLayer.GetSummaryTabularCustomPollers();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the pollers, the label poller ID, the node ID and the limitation IDs, and returns
        /// the table the service assembles.
        /// </summary>
        public DataTable GetTabularCustomPollerData(CustomPollers customPollers, Guid labelPollerID, int nodeId, List<int> limitationIDs)
        {
            try
            {
                return this.npmBusinessLayer.GetTabularCustomPollerData(customPollers, labelPollerID, nodeId, limitationIDs);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the custom poller IDs in service-sorted order.
        /// </summary>
        public List<Guid> GetSortedCustomPollerIDs()
        {
            try
            {
                return this.npmBusinessLayer.GetSortedCustomPollerIDs();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns every custom poller assignment from the service.
        /// </summary>
        public CustomPollerAssignments GetAllCustomPollerAssignments()
        {
            try
            {
                return this.npmBusinessLayer.GetAllCustomPollerAssignments();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the history statistics the service keeps for the custom poller.
        /// </summary>
        public List<CustomPollerStatistic> GetCustomPollerHistoryStatistics(Guid customPollerID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerHistoryStatistics(customPollerID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Forwards to the service's four-argument overload with numberOfElements set to 0; pass a
        /// count through the other overload when one is needed.
        /// </summary>
        public List<CustomPollerStatistic> GetCustomPollerStatistics(Guid customPollerID, int nodeID, int interfaceID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerStatistics(customPollerID, nodeID, interfaceID, 0);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Reports whether the custom poller is assigned to the given node and interface pair.
        /// </summary>
        public bool IsAssigned(Guid customPollerID, int nodeID, int interfaceID)
        {
            try
            {
                return this.npmBusinessLayer.IsAssigned(customPollerID, nodeID, interfaceID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Same as the three-argument overload, with the element count passed through as given.
        /// </summary>
        public List<CustomPollerStatistic> GetCustomPollerStatistics(Guid customPollerID, int nodeID, int interfaceID, int numberOfElements)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerStatistics(customPollerID, nodeID, interfaceID, numberOfElements);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Returns the custom poller assignments the service reports for the node.
        /// </summary>
        public CustomPollerAssignments GetCustomPollerAssignmentsForNode(int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerAssignmentsForNode(nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// A separate service query from GetCustomPollerAssignmentsForNode; the results can differ
        /// according to the service.
        /// </summary>
        public CustomPollerAssignments GetCustomPollerAssignmentsForNodeOnly(int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerAssignmentsForNodeOnly(nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the custom poller assignments for one interface.
        /// </summary>
        public CustomPollerAssignments GetCustomPollerAssignmentsForInterface(int interfaceId)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerAssignmentsForInterface(interfaceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the assignments that use the custom poller.
        /// </summary>
        public CustomPollerAssignments GetAssignmentsByCustomPollerID(Guid customPollerID)
        {
            try
            {
                return this.npmBusinessLayer.GetAssignmentsByCustomPollerID(customPollerID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the Guid the service assigns to the new custom poller, which is the key that the
        /// get, update-enabled and delete methods take.
        /// </summary>
        public Guid CreateCustomPoller(CustomPoller customPoller)
        {
            try
            {
                return this.npmBusinessLayer.CreateCustomPoller(customPoller);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the modified custom poller to the service.
        /// </summary>
        public void UpdateCustomPoller(CustomPoller customPoller)
        {
            try
            {
                this.npmBusinessLayer.UpdateCustomPoller(customPoller);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

		/// <summary>
		/// Changes only the enabled flag of the custom poller by ID, without sending the whole
		/// object.
		/// </summary>
		public void UpdateCustomPollerEnabledField(Guid customPollerID, bool enabled)
		{
			try
			{
				this.npmBusinessLayer.UpdateCustomPollerEnabledField(customPollerID, enabled);
			}
			catch (Exception e)
			{
				this.exceptionDelegate.Invoke(e);
				throw;
			}
		}

        /// <summary>
        /// Deletes the custom poller with this ID.
        /// </summary>
        public void DeleteCustomPoller(Guid customPollerId)
        {
            try
            {
                this.npmBusinessLayer.DeleteCustomPoller(customPollerId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Removes assignments for the given custom poller ID on the service side.
        /// </summary>
        public void DeleteCustomPollerAssignment(Guid customPollerId)
        {
            try
            {
                this.npmBusinessLayer.DeleteCustomPollerAssignment(customPollerId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Assigns each listed poller to each listed node as the service decides, and returns the
        /// resulting assignments.
        /// </summary>
        public CustomPollerAssignments AssignCustomPollersToNodes(List<int> nodeIds, List<Guid> customPollerIds)
        {
            try
            {
                return this.npmBusinessLayer.AssignCustomPollersToNodes(nodeIds, customPollerIds);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Interface counterpart of AssignCustomPollersToNodes.
        /// </summary>
        public CustomPollerAssignments AssignCustomPollersToInterfaces(List<int> interfaceIds, List<Guid> customPollerIds)
        {
            try
            {
                return this.npmBusinessLayer.AssignCustomPollersToInterfaces(interfaceIds, customPollerIds);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Takes assignment IDs rather than poller IDs, so callers need the IDs from the assignment
        /// objects returned elsewhere.
        /// </summary>
        public void UnassignCustomPollers(List<Guid> customPollerAssignmentIds)
        {
            try
            {
                this.npmBusinessLayer.UnassignCustomPollers(customPollerAssignmentIds);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Returns one custom poller by Guid.
        /// </summary>
        public CustomPoller GetCustomPoller(Guid customPollerID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPoller(customPollerID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }



        #region custom pollers resource specific functions

        /// <summary>
        /// Forwards the record limit, the poller, the sort order string and the limitation IDs, and
        /// returns the service's top-list table.
        /// </summary>
        public DataTable GetCustomPollerTopXXResourceData(int maxRecords, CustomPoller customPoller, string sortOrder, List<int> limitationIDs)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerTopXXResourceData(maxRecords, customPoller, sortOrder, limitationIDs);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the summary status table for the custom poller, limited by limitationIDs.
        /// </summary>
        public DataTable GetCustomPollerSummaryStatusResourceData(CustomPoller customPoller, List<int> limitationIDs)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerSummaryStatusResourceData(customPoller, limitationIDs);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }



        /// <summary>
        /// Forwards the poller Guid, the date range, the interval, the limitation string, the
        /// interface ID and the row ID in order, and returns the service's DataSet.
        /// </summary>
        public DataSet GetCustomPollerInterfaceChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int interfaceId, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerInterfaceChartData(customPoller, dateBegin, dateEnd, interval, limitation, interfaceId, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Node form of the chart data call, with the node ID in the interface ID's position.
        /// </summary>
        public DataSet GetCustomPollerNodeChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int nodeId, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerNodeChartData(customPoller, dateBegin, dateEnd, interval, limitation, nodeId, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Summary form, with no node or interface argument.
        /// </summary>
        public DataSet GetCustomPollerSummaryChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerSummaryChartData(customPoller, dateBegin, dateEnd, interval, limitation, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Comparison chart data for an interface, with arguments in the same order as the plain
        /// chart call.
        /// </summary>
        public DataSet GetCustomPollerInterfaceComparisonChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int interfaceId, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerInterfaceComparisonChartData(customPoller, dateBegin, dateEnd, interval, limitation, interfaceId, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Comparison chart data for a node.
        /// </summary>
        public DataSet GetCustomPollerNodeComparisonChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int nodeId, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerNodeComparisonChartData(customPoller, dateBegin, dateEnd, interval, limitation, nodeId, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Comparison chart data at summary scope.
        /// </summary>
        public DataSet GetCustomPollerSummaryComparisonChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerSummaryComparisonChartData(customPoller, dateBegin, dateEnd, interval, limitation, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Min/max/average chart data for an interface.
        /// </summary>
        public DataSet GetCustomPollerInterfaceMinMaxAvgChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int interfaceId, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerInterfaceMinMaxAvgChartData(customPoller, dateBegin, dateEnd, interval, limitation, interfaceId, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Min/max/average chart data for a node.
        /// </summary>
        public DataSet GetCustomPollerNodeMinMaxAvgChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, int nodeId, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerNodeMinMaxAvgChartData(customPoller, dateBegin, dateEnd, interval, limitation, nodeId, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Min/max/average chart data at summary scope.
        /// </summary>
        public DataSet GetCustomPollerSummaryMinMaxAvgChartData(Guid customPoller, DateTime dateBegin, DateTime dateEnd, int interval, string limitation, string rowID)
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerSummaryMinMaxAvgChartData(customPoller, dateBegin, dateEnd, interval, limitation, rowID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Returns the node's custom poller status table, limited by limitationIDs.
        /// </summary>
        public DataTable GetNodeCustomPollerStatusResourceData(int nodeID, List<int> limitationIDs)
        {
            try
            {
                return this.npmBusinessLayer.GetNodeCustomPollerStatusResourceData(nodeID, limitationIDs);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Returns the interface's custom poller status table.
        /// </summary>
        public DataTable GetInterfaceCustomPollerStatusResourceData(int interfaceID, List<int> limitationIDs)
        {
            try
            {
                return this.npmBusinessLayer.GetInterfaceCustomPollerStatusResourceData(interfaceID, limitationIDs);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        /// <summary>
        /// Returns the row strings the service holds for the poller on the interface.
        /// </summary>
        public List<string> GetInterfaceCustomPollerRowsData(Guid guid, int interfaceId)
        {
            try
            {
                return this.npmBusinessLayer.GetInterfaceCustomPollerRowsData(guid, interfaceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Node form of the row data lookup.
        /// </summary>
        public List<string> GetNodeCustomPollerRowsData(Guid guid, int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetNodeCustomPollerRowsData(guid, nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Summary form of the row data lookup.
        /// </summary>
        public List<string> GetSummaryCustomPollerRowsData(Guid guid)
        {
            try
            {
                return this.npmBusinessLayer.GetSummaryCustomPollerRowsData(guid);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }



        #endregion


        /// <summary>
        /// Returns the string the service builds from the assignment and the row ID.
        /// </summary>
        public string GetLabelAndRowIDString(CustomPollerAssignment pollerAssignment, string rowId)
        {
            try
            {
                return this.npmBusinessLayer.GetLabelAndRowIDString(pollerAssignment, rowId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }
        /// <summary>
        /// Returns the rows the service lists for the assignment.
        /// </summary>
        public List<string> GetRowsByCustomPollerAssignment(CustomPollerAssignment customPollerAssignment)
        {
            try
            {
                return this.npmBusinessLayer.GetRowsByCustomPollerAssignment(customPollerAssignment);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the custom poller group names from the service.
        /// </summary>
        public List<string> GetCustomPollerGroups()
        {
            try
            {
                return this.npmBusinessLayer.GetCustomPollerGroups();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }



        /// <summary>
        /// Removes the custom poller's assignments from the listed nodes.
        /// </summary>
        public void RemoveCustomPollerAssignmentsFromNodes(List<int> nodeIdList, Guid customPollerId)
        {
            try
            {
                this.npmBusinessLayer.RemoveCustomPollerAssignmentsFromNodes(nodeIdList, customPollerId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Removes the custom poller's assignments from the listed interfaces.
        /// </summary>
        public void RemoveCustomPollerAssignmentsFromInterfaces(List<int> interfaceIdList, Guid customPollerId)
        {
            try
            {
                this.npmBusinessLayer.RemoveCustomPollerAssignmentsFromInterfaces(interfaceIdList, customPollerId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }


        #endregion

        #region VMWare Specific

		/// <summary>
		/// The two flags choose whether IP and MAC addresses are included for the host's virtual
		/// machines.
		/// </summary>
		public VirtualMachines GetVirtualMachinesWithOptions(int hostNodeId, bool includeIps, bool includeMacAddresses)
		{
            try
            {
                return this.npmBusinessLayer.GetVirtualMachinesWithOptions(hostNodeId, includeIps, includeMacAddresses);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the ESX node for the ID as the service supplies it.
        /// </summary>
        public Node GetESXNode(int nodeID)
        {
            try
            {
                return this.npmBusinessLayer.GetESXNode(nodeID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the host node of the virtual machine with the given ID.
        /// </summary>
        public Node GetHostNodeByVirtualMachine(int id)
        {
            try
            {
                return this.npmBusinessLayer.GetHostNodeByVirtualMachine(id);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the int CPU load value the service computes for the ESX server.
        /// </summary>
        public int GetTotalCPULoadForESXServer(int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetTotalCPULoadForESXServer(nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the memory load as a double from the service.
        /// </summary>
        public double GetTotalMemoryLoadForESXServer(int nodeId)
        {
            try
            {
                return this.npmBusinessLayer.GetTotalMemoryLoadForESXServer(nodeId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }
        #endregion

        #region Volume Management
        /// <summary>
        /// Deletes the volume on the service, which identifies it from the object.
        /// </summary>
        public void DeleteVolume(Volume volume)
        {
            try
            {
                this.npmBusinessLayer.DeleteVolume(volume);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the ID the service assigns to the volume; the value is returned only after a
        /// successful call, since failures rethrow.
        /// </summary>
        public int InsertVolume(Volume volume)
        {
            int id = -1;
            try
            {
                id = this.npmBusinessLayer.InsertVolume(volume);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
            return id;
        }

        /// <summary>
        /// Sends the modified volume to the service.
        /// </summary>
        public void UpdateVolume(Volume volume)
        {
            try
            {
                this.npmBusinessLayer.UpdateVolume(volume);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns one volume by ID.
        /// </summary>
        public Volume GetVolume(int volumeID)
        {
            try
            {
                return this.npmBusinessLayer.GetVolume(volumeID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Volume counterpart of BulkUpdateNodePollingInterval, scoped by engine ID.
        /// </summary>
        public void BulkUpdateVolumePollingInterval(int pollInterval, int engineId)
        {
            try
            {
                this.npmBusinessLayer.BulkUpdateVolumePollingInterval(pollInterval, engineId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
		}

		/// <summary>
		/// Requests only the named custom properties of the volume.
		/// </summary>
		public Dictionary<string, object> GetVolumeCustomProperties(int volumeId, ICollection<string> properties)
		{
			try
			{
				return this.npmBusinessLayer.GetVolumeCustomProperties(volumeId, properties);
			}
			catch (Exception e)
			{
				this.exceptionDelegate.Invoke(e);
				throw;
			}
		}

        #endregion
        #region interface management
        /// <summary>
        /// Returns every interface from the service.
        /// </summary>
        public Interfaces GetAllInterfaces()
        {
            try
            {
                return this.npmBusinessLayer.GetAllInterfaces();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns one interface by ID.
        /// </summary>
        public Interface GetInterface(int interfaceID)
        {
            try
            {
                return this.npmBusinessLayer.GetInterface(interfaceID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the node's interface IDs in service-sorted order.
        /// </summary>
        public List<int> GetSortedInterfaceIDs(int nodeID)
        {
            try
            {
                return this.npmBusinessLayer.GetSortedInterfaceIDs(nodeID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes the interface with the given ID.
        /// </summary>
        public void DeleteInterface(int _interfaceId)
        {
            try
            {
                this.npmBusinessLayer.DeleteInterface(_interfaceId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the modified interface to the service.
        /// </summary>
        public void UpdateInterface(Interface _interface)
        {
            try
            {
                this.npmBusinessLayer.UpdateInterface(_interface);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the new interface's ID from the service only after the call succeeds; failures
        /// go to the delegate and are rethrown.
        /// </summary>
        public int CreateNewInterface(Interface _interface)
        {
            int id = -1;
            try
            {
                id = this.npmBusinessLayer.CreateNewInterface(_interface);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
            return id;
        }

        /// <summary>
        /// Returns the interfaces of one node.
        /// </summary>
        public Interfaces GetNodeInterfaces(int nodeID)
        {
            try
            {
                return this.npmBusinessLayer.GetNodeInterfaces(nodeID);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Interface counterpart of the node and volume bulk polling updates.
        /// </summary>
        public void BulkUpdateInterfacePollingInterval(int pollInterval, int engineId)
        {
            try
            {
                this.npmBusinessLayer.BulkUpdateInterfacePollingInterval(pollInterval, engineId);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

		/// <summary>
		/// Requests only the named custom properties of the interface.
		/// </summary>
		public Dictionary<string, object> GetInterfaceCustomProperties(int interfaceId, ICollection<string> properties)
		{
			try
			{
				return this.npmBusinessLayer.GetInterfaceCustomProperties(interfaceId, properties);
			}
			catch (Exception e)
			{
				this.exceptionDelegate.Invoke(e);
				throw;
			}
		}

        #endregion

        /// <summary>
        /// Returns the names of the stored SNMP credential sets; the names are the keys that the
        /// get and delete calls below take.
        /// </summary>
        public List<string> GetCredentialsSet()
        {
            try
            {
                return this.npmBusinessLayer.GetCredentialsSet();
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Stores the credential set on the service.
        /// </summary>
        public void InsertCredentials(SnmpCredentials crendentials)
        {
            try
            {
                this.npmBusinessLayer.InsertCredentials(crendentials);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }

        }

        /// <summary>
        /// Deletes a credential set by name.
        /// </summary>
        public void DeleteCredentials(string CredentialName)
        {
            try
            {
                this.npmBusinessLayer.DeleteCredentials(CredentialName);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the credential set stored under the name.
        /// </summary>
        public SnmpCredentials GetCredentials(string CredentialName)
        {

            try
            {
                return this.npmBusinessLayer.GetCredentials(CredentialName);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }

        /// <summary>
        /// Replaces a stored credential set with the given object.
        /// </summary>
        public void UpdateCredentials(SnmpCredentials credentials)
        {
            try
            {
                this.npmBusinessLayer.UpdateCredentials(credentials);
            }
            catch (Exception e)
            {
                this.exceptionDelegate.Invoke(e);
                throw;
            }
        }
    }
}
