/*
 * Polls nodes over SNMP for interface index mappings and keeps the interface mapper up to date
 * with the results. Each registered mapping type adds one request to a node's job, tagged with
 * that type's RequestId. When results arrive, that ID selects the type that parses the result into
 * a mapping. Non-empty mappings are added or updated, while empty mappings or SNMP errors remove
 * the node's mapping. A first-time add or a removal records a node event that links to the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Strings;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.SNMP;


namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    class InterfaceMappingsSnmpProcessor : SnmpProcessorBase
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Filled once by the static constructor and keyed by RequestId; results are matched back
        /// to the type that parses them through this table.
        /// </summary>
        internal static readonly Dictionary<Guid, IInterfaceMappingType> InterfaceMappingTypes = new Dictionary<Guid, IInterfaceMappingType>();

        private readonly IInterfaceIndexMapper interfaceMapper;
        private readonly bool enabled;

        static InterfaceMappingsSnmpProcessor()
        {
            var mappingTypes = new IInterfaceMappingType[]
            {
                new InterfaceMappingNetStream(),
                new InterfaceMappingAlcatel()
            };
            foreach (var type in mappingTypes)
            {
                // Dictionary.Add throws on a repeated RequestId, which would make type
                // initialization of the whole processor fail.
                InterfaceMappingTypes.Add(type.RequestId, type);
            }
        }

        /// <summary>
        /// Gets node description as a link to the node details page
        /// </summary>
        private string GetNodeDescription(int nodeId)
        {
            var node = NodeDAL.GetNode(nodeId);
            // When the node is not found, the label becomes a resource text followed by " #" and
            // the ID, so node 42 ends with " #42".
            var nodeName = node == null ? string.Format("{0} #", Resources.NTALIBCODE_MM0_36) + nodeId : node.Name;
            var linkUri = string.Format("/Orion/TrafficAnalysis/NetflowNodeDetails.aspx?NetObject=NN:{0}", nodeId);
            var link = string.Format("<a href=\"{0}\" title=\"{2}\"><u>{1}</u></a>", linkUri, nodeName, Resources.NTALIBCODE_MM0_37);
            return link;
        }

        public InterfaceMappingsSnmpProcessor(IInterfaceIndexMapper interfaceMapper)
        {
            this.interfaceMapper = interfaceMapper;
            // Read once here, so Enabled keeps the value from construction time even if the global
            // setting changes later.
            this.enabled = GlobalSettingsDALCached.InterfaceMappingEnabled;
        }

        public override int ProcessorID
        {
            get
            {
                return 1;
            }
        }

        public override bool Enabled
        {
            get
            {
                return enabled;
            }
        }

        public override bool ProcessorHandlesJobsRecreation
        {
            get
            {
                return true;
            }
        }

        public override void JobFailed(int nodeId, DateTime lastExecution, string errorMessage)
        {
            log.WarnFormat("Job Failed. NodeId: {0} ", nodeId);
        }

        public override void JobCanceled(int nodeId, DateTime lastExecution)
        {
            log.WarnFormat("Job Canceled. NodeId: {0} ", nodeId);
        }

        public override void JobResultsReceived(int nodeId, DateTime lastExecution, SnmpJobResults snmpResults)
        {
            var nodeUri = GetNodeDescription(nodeId);
            
            log.DebugFormat("Job Result Received. NodeId: {0} ", nodeId);

            if (snmpResults == null)
            {
                throw new ArgumentNullException("snmpResults");
            }

            if (snmpResults.Results == null || snmpResults.Results.Count < 1)
            {
                throw new InvalidOperationException(string.Format("Invalid interface mapping result for node {0}", nodeUri));
            }

            // Only results that carry OIDs are counted; several such results are tolerated with a
            // warning, and the first one is used.
            if (snmpResults.Results.Count(result => result.OIDs.Count > 0) > 1)
            {
                log.WarnFormat("More than one interface mapping results received for node {0}. Using first.", nodeUri);
            }

            // If no result has OIDs, the first result is still used so that its ResultType can be
            // examined.
            SnmpResult snmpResult = snmpResults.Results.Where(result => result.OIDs.Count > 0).FirstOrDefault()
                ?? snmpResults.Results[0];


            if (snmpResult.ResultType == SnmpResultType.Success)
            {
                // GetSnmpRequestDescriptionForNode sets request IDs from the registered types; any
                // other ID has no type that can parse it.
                if (!InterfaceMappingTypes.ContainsKey(snmpResult.RequestID))
                {
                    throw new InvalidOperationException(string.Format("Unknown interface mapping result received. GUID={0}", snmpResult.RequestID));
                }
                
                IInterfaceMappingType mappingType = InterfaceMappingTypes[snmpResult.RequestID];

                log.DebugFormat("Parsing interface mapping result using '{0}' type.", mappingType.GetType().Name);

                Dictionary<int, int> mapping = mappingType.BuildInterfaceMappingFromSnmpResult(snmpResult);

                // A null or empty mapping is treated as the node having no mapping, so any
                // existing one is removed.
                if ((mapping != null) && (mapping.Count > 0))
                {
                    // Checked before the update, so the event is raised only when a node first
                    // gains a mapping and not on every poll.
                    if (!interfaceMapper.ContainsInterfaceMappingForNode(nodeId))
                    {
                        EventsDAL.InsertEvent(nodeId, nodeId, "N", NetFlowEventType.INTERFACE_MAPPINGS, string.Format(Resources.NTALIBCODE_MM0_0, nodeUri));
                    }

                    interfaceMapper.AddOrUpdateInterfaceMappingForNode(nodeId, mapping);
                }
                else
                {
                    RemoveInterfacesMappingForNode(nodeId);
                }
            }
            else if (snmpResult.ResultType == SnmpResultType.Timeout)
            {
                // A timeout only logs and keeps the existing mapping, whereas an error removes it.
                log.WarnFormat("Interfaces mapping job timeout for node {0}", nodeId);
            }
            else if (snmpResult.ResultType == SnmpResultType.Error)
            {
                log.WarnFormat("Interfaces mapping job error for node {0}", nodeId);
                RemoveInterfacesMappingForNode(nodeId);
            }
            else
            {
                throw new InvalidOperationException(string.Format("Unknown result type - {0}", snmpResult.ResultType));
            }
        }

        public override void NodeChangedOrAdded(int nodeId)
        {
            poller.PollJobManager.AddOrUpdatePollJob(nodeId, ProcessorID, true);
        }

        public override void NodeRemoved(int nodeId)
        {
            RemoveInterfacesMappingForNode(nodeId);
        }

        public override SnmpJobRequestDescription GetSnmpRequestDescriptionForNode(int nodeId)
        {
            SnmpJobRequestDescription snmpJobRequestDescription = new SnmpJobRequestDescription();
            List<SnmpRequest> snmpRequests = new List<SnmpRequest>();

            foreach (var mappingType in InterfaceMappingTypes.Values)
            {
                var req = mappingType.GetSnmpRequest();
                // Tagging each request with its type's RequestId is what lets JobResultsReceived
                // find the type that parses the result.
                req.RequestID = mappingType.RequestId;
                snmpRequests.Add(req);
            }

            // The poll interval is read from the cached global settings each time a description is
            // built.
            snmpJobRequestDescription.Interval = TimeSpan.FromSeconds(GlobalSettingsDALCached.InterfaceMappingPollIntervalInSeconds);
            snmpJobRequestDescription.SnmpRequests = snmpRequests;
            return snmpJobRequestDescription;
        }

        private void RemoveInterfacesMappingForNode(int nodeId)
        {
            // Acts only when a mapping exists, so a node without one produces no log entry and no
            // event.
            if (interfaceMapper.ContainsInterfaceMappingForNode(nodeId))
            {
                var nodeUri = GetNodeDescription(nodeId);
                log.InfoFormat("Removing interfaces mapping for node: {0} ({1})", nodeId, nodeUri);
                EventsDAL.InsertEvent(nodeId, nodeId, "N", NetFlowEventType.INTERFACE_MAPPINGS, string.Format(Resources.NTALIBCODE_MM0_1, nodeUri));
                interfaceMapper.RemoveInterfaceMappingForNode(nodeId);
                log.Debug("Interfaces mapping has been removed.");
            }
        }
    }
}
