/*
 * Keeps per-node tables that turn a flow interface index into an SNMP interface index, loaded from
 * the DAL at startup and held in memory under one lock. Callers add, replace or remove a node's
 * table in memory at once, and a matching write to the DAL is queued on a single-slot work group.
 * That group runs queued items one at a time, so DAL writes for a node follow the order of the
 * calls. It also runs the background SNMP walk that builds a node's table and then marks the node
 * as AlreadyAsked in the shared state dictionary. When built disabled, nothing is loaded or queued
 * and lookups just echo the flow index back.
 */
namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    using System;
    using System.Collections.Generic;
    using ValteMex.Logging;
    using ValteMex.NPM.Common;
    using ValteMex.Orion.Core.Common.Models;
    using ValteMex.Orion.Core.Jobs2;
    using ValteMex.Orion.NetFlow.Dal.Contracts;
    using ValteMex.Orion.NetFlow.Dal.Contracts.Models;
    using ValteMex.Orion.NetFlow.Interfaces;
    using Amib.Threading;

    internal class InterfaceIndexMapper : IInterfaceIndexMapper
    {
        /// <summary>
        /// Guards indexMappings only; mappingStateDict is locked on its own instance instead.
        /// </summary>
        private readonly object padlock = new object();
        /// <summary>
        /// Outer key is node ID; inner dictionary maps flow interface index to SNMP interface
        /// index.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, int>> indexMappings;
        private readonly INetFlowIfIndexMappingDAL indexMappingsDal;
        private readonly IWorkItemsGroup flushMappingWorkGroup;
        private readonly bool enabled;
        private Dictionary<int, AutoAddNetflowSourceMappingState> mappingStateDict;
        private INodeCache nodeCache;

        public InterfaceIndexMapper(
            bool enabled,
            INetFlowIfIndexMappingDAL indexMappingDal,
            ISmartThreadPool threadPool,
            Dictionary<int, AutoAddNetflowSourceMappingState> mappingStateDict,
            INodeCache nodeCache)
        {
            this.enabled = enabled;
            // Only the enabled path needs the DAL and thread pool; when disabled, the DAL, work
            // group, state dictionary and node cache fields stay null.
            if (enabled)
            {
                if (indexMappingDal == null)
                {
                    throw new ArgumentNullException("indexMappingDal");
                }

                if (threadPool == null)
                {
                    throw new ArgumentNullException("threadPool");
                }

                this.indexMappingsDal = indexMappingDal;
                this.indexMappings = indexMappingDal.GetAllIfIndexMappings();
                this.mappingStateDict = mappingStateDict;
                this.nodeCache = nodeCache;
                WIGStartInfo workItemGroupInfo = new WIGStartInfo { FillStateWithArgs = true, PostExecuteWorkItemCallback = this.PostFlushCallback };
                // Concurrency of 1 makes flushes, removals and SNMP walks run one after another in
                // queue order; PostFlushCallback logs any exception a work item throws.
                this.flushMappingWorkGroup = threadPool.CreateWorkItemsGroup(1, workItemGroupInfo);
            }
            else
            {
                this.indexMappings = new Dictionary<int, Dictionary<int, int>>();
            }
        }

        public void AddOrUpdateInterfaceMappingForNode(int nodeId, Dictionary<int, int> indexMapping)
        {
            // This check runs before the enabled check, so a null mapping throws even when the
            // mapper is disabled.
            if (indexMapping == null)
            {
                throw new ArgumentNullException("indexMapping");
            }

            if (!this.enabled)
            {
                return;
            }

            log.DebugFormat("Add / update interface mapping for node: {0}, indexMapping count: {1}", nodeId, indexMapping.Count);
            lock (this.padlock)
            {
                if (this.indexMappings.ContainsKey(nodeId))
                {
                    // The caller's dictionary instance replaces the node's whole table rather than
                    // being merged with it.
                    this.indexMappings[nodeId] = indexMapping;
                }
                else
                {
                    this.indexMappings.Add(nodeId, indexMapping);
                }
            }

            // The flush reads the node's table when it runs, not now, so two quick updates both
            // persist whatever table is current at that moment.
            this.flushMappingWorkGroup.QueueWorkItem(this.FlushMappingForNode, nodeId);
            log.DebugFormat("Add / update interface done.");
        }

        /// <summary>
        /// Falls back to the flow index when disabled or when no entry exists. Example: node 7 with
        /// table {3→15}: (7, 3) returns 15, (7, 4) returns 4, and (8, 3) returns 3.
        /// </summary>
        public int GetSnmpInterfaceIndex(int nodeId, int flowInterfaceIndex)
        {
            if (this.enabled)
            {
                lock (this.padlock)
                {
                    Dictionary<int, int> nodeIndexMappings;
                    if (this.indexMappings.TryGetValue(nodeId, out nodeIndexMappings))
                    {
                        int snmpIndex;
                        if (nodeIndexMappings.TryGetValue(flowInterfaceIndex, out snmpIndex))
                        {
                            return snmpIndex;
                        }
                    }
                }
            }

            return flowInterfaceIndex;
        }

        public void RemoveInterfaceMappingForNode(int nodeId)
        {
            if (!this.enabled)
            {
                return;
            }

            log.DebugFormat("Removing interface mappings for Node ID: {0}", nodeId);
            lock (this.padlock)
            {
                // Removing a node that has no table is harmless here; the DAL delete is still
                // queued.
                this.indexMappings.Remove(nodeId);
            }

            this.flushMappingWorkGroup.QueueWorkItem(this.RemoveMappingForNode, nodeId);
            log.DebugFormat("Interface mapping removed.");
        }

        /// <summary>
        /// Not gated on enabled; when disabled the dictionary is empty, so this returns false.
        /// </summary>
        public bool ContainsInterfaceMappingForNode(int nodeId)
        {
            lock (this.padlock)
            {
                return this.indexMappings.ContainsKey(nodeId);
            }
        }

        private void RemoveMappingForNode(int nodeId)
        {
            log.DebugFormat("Removing interface index mapping for node {0}.", nodeId);
            this.indexMappingsDal.RemoveIndexMappingForNode(nodeId);
        }

        private void FlushMappingForNode(int nodeId)
        {
            log.DebugFormat("Flushing interface index mapping for node {0}.", nodeId);
            Dictionary<int, int> mapping;
            lock (this.padlock)
            {
                // If the node was removed before this queued item ran, TryGetValue leaves mapping
                // null and that null goes to the DAL.
                this.indexMappings.TryGetValue(nodeId, out mapping);
            }

            this.indexMappingsDal.InsertOrUpdateIndexMappingForNode(nodeId, mapping);
        }

        private void PostFlushCallback(IWorkItemResult wir)
        {
            if (wir.Exception != null)
            {
                log.ErrorFormat("Error during interface index flushing. {0}", wir.Exception);
            }
        }

        public void GetIfMappingAndUpdateStateDictAsync(int nodeId)
        {
            this.flushMappingWorkGroup.QueueWorkItem(this.GetIfMappingAndUpdateStateDictInThread, nodeId);
        }

        /// <summary>
        /// Runs on the work group. Any failure to build the table is caught and replaced by an
        /// empty one, so the node still gets a table and its state still becomes AlreadyAsked.
        /// </summary>
        private void GetIfMappingAndUpdateStateDictInThread(int nodeId)
        {
            Dictionary<int, int> interfaceMapping;
            try
            {
                interfaceMapping = GetInterfacesMapping(nodeId);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Unable to retrieve interface mapping for NodeID '{0}'.", nodeId), ex);
                interfaceMapping = new Dictionary<int, int>();
            }

            if (interfaceMapping == null)
            {
                log.InfoFormat("No interface mapping retrieved for NodeID '{0}'.", nodeId);
            }
            else
            {
                log.InfoFormat("Interface mapping retrieved for NodeID '{0}', contains '{1}' entries.", nodeId, interfaceMapping.Count);
            }

            // This queues a flush behind the current item, so the DAL write happens after this
            // method returns.
            AddOrUpdateInterfaceMappingForNode(nodeId, interfaceMapping);
            lock (this.mappingStateDict)
            {
                log.InfoFormat("MappingStateDict contains value for node {0}, changing state to AlreadyAsked and returning.", nodeId);
                this.mappingStateDict[nodeId] = AutoAddNetflowSourceMappingState.AlreadyAsked;
            }

            log.Debug("Returning from UnmanagedInterfaceNameResolved");
        }

        private void HandleNpmBusinessLayerException(Exception exception)
        {
            log.Error(exception);
        }

        private Dictionary<string, string> SnmpQuery(int nodeId, string oid)
        {
            try
            {
                using (INPMBusinessLayer businessLayerProxy = NPMBusinessLayerProxy.CreateNPMBusinessLayerProxy(this.HandleNpmBusinessLayerException))
                {
                    Dictionary<string, string> result;

                    // "N:" plus the ID addresses the node, and "getsubtree" walks every OID under
                    // the given one; a false result yields null rather than an exception.
                    bool success = businessLayerProxy.SNMPQuery("N:" + nodeId, oid, "getsubtree", out result);
                    if (success)
                    {
                        return result;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(
                    string.Format("Unable to perform SNMP query for node ID:{0} and OID:{1}", nodeId, oid ?? string.Empty),
                    ex);
                // The exception is logged here and rethrown, so
                // GetIfMappingAndUpdateStateDictInThread sees it and falls back to an empty table.
                throw ex;
            }
        }

        /// <summary>
        /// Tries each mapping type in the order its Values enumerate and returns the first
        /// non-empty table. A missing or ICMP node, or no type yielding entries, gives an empty
        /// dictionary, never null.
        /// </summary>
        private Dictionary<int, int> GetInterfacesMapping(int nodeId)
        {
            Node node;
            if (!this.nodeCache.FindNodeAllowCacheRefresh(nodeId, out node))
            {
                log.InfoFormat("Node: '{0}' with ID: could not find node in cache.", nodeId);
            }
            else if (node.IsIcmp)
            {
                log.InfoFormat("Node: '{0}' with ID: {1} is ICMP, returning no interface mapping.", node.IPAddress, nodeId);
            }
            else
            {
                foreach (IInterfaceMappingType interfaceMappingType in InterfaceMappingsSnmpProcessor.InterfaceMappingTypes.Values)
                {
                    log.DebugFormat("GetInterfacesMapping for interfaceMappingType:{0} and node:{1}", interfaceMappingType.GetType().Name, nodeId);

                    string preparedTable = interfaceMappingType.GetSnmpRequest().OID;
                    log.DebugFormat("OID returned from SNMP request is {0}", preparedTable);

                    Dictionary<string, string> snmpQuery = this.SnmpQuery(nodeId, preparedTable);
                    if (log.IsVerboseEnabled && snmpQuery != null)
                    {
                        log.Verbose("Interface mapping strings retruned from SNMP query are:");
                        foreach (var key in snmpQuery)
                        {
                            log.VerboseFormat("{0} - {1}", key.Key, key.Value);
                        }
                    }

                    if (snmpQuery != null && snmpQuery.Count > 0)
                    {
                        var snmpResult = new SnmpResult();
                        snmpResult.ResultType = SnmpResultType.Success;

                        foreach (var resultPair in snmpQuery)
                        {
                            if (log.IsVerboseEnabled)
                            {
                                log.VerboseFormat("Adding OID to SNMP result: {0}, {1}", preparedTable + "." + resultPair.Key, resultPair.Value);
                            }

                            // Query keys are suffixes below the table OID, so the full OID is
                            // rebuilt: table "T" with key "5" becomes "T.5".
                            snmpResult.OIDs.Add(new SnmpOID(preparedTable + "." + resultPair.Key, resultPair.Value, null));
                            log.DebugFormat("Added SNMP OID with Key:{0} to result.", resultPair.Key);
                        }
                        log.Debug("Building interface mapping from SNMP result");
                        Dictionary<int, int> indexMapping = interfaceMappingType.BuildInterfaceMappingFromSnmpResult(snmpResult);
                        // A null or empty table from one type is not final; the loop moves on to
                        // the next type.
                        if (indexMapping != null && indexMapping.Count > 0)
                        {
                            log.InfoFormat("GetInterfacesMapping returns '{0}' entries for type '{1}'. Node: {2}.", indexMapping.Count, interfaceMappingType.GetType().Name, nodeId);
                            return indexMapping;
                        }

                        log.DebugFormat("Building interface mapping failed for type '{0}', trying next type...", interfaceMappingType.GetType().Name);
                    }
                    else
                    {
                        log.DebugFormat("No interface mapping returned for type '{0}'", interfaceMappingType.GetType().Name);
                    }
                }
            }

            log.InfoFormat("GetInterfacesMapping has found no mapping for node {0}", nodeId);
            return new Dictionary<int, int>();
        }

        /// <summary>
        /// True only when the lookup changes the index. Example: table {5→12} gives true for 5; an
        /// absent entry, or an entry 5→5, gives false.
        /// </summary>
        public bool ContainsInterfaceMappingIndexForNode(int nodeId, int flowInterfaceIndex)
        {
            var mappedId = GetSnmpInterfaceIndex(nodeId, flowInterfaceIndex);
            return mappedId != flowInterfaceIndex;
        }

        private static readonly Log log = new Log();
    }
}
