/*
 * Finds managed SNMP nodes that answer a given OID and ensures they carry the pollers of a named
 * custom poller group. The constructor reads an auto-assignment switch and a timeout in seconds
 * from settings. SetupRequest copies a node's address, port, version and credentials into a
 * request that uses that timeout. SupportsOID sends one query and accepts a non-empty answer whose
 * OID equals or extends the requested one. SynchronizaAssignedPollers runs SupportsOID over every
 * node from a business-layer proxy, then either assigns the group's pollers or only raises an
 * event, depending on the switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using log = ValteMex.Logging.Log;
using ValteMex.NPM.Common;
using ValteMex.NPM.Common.Models;
using ValteMex.Net.SNMP;
using ValteMex.Orion.NetFlow;

using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

using System.Management;

namespace ValteMex.Netflow.SNMPDiscovery
{
    public class SNMPDiscovery
    {
        static readonly log _log = new log();
        bool _autoAssignment;
        int _snmpTimeout;

        /// <summary>
        /// This is raised once per collected node after the group's pollers were assigned, which
        /// happens only when auto-assignment is on.
        /// </summary>
        public EventHandler<CustomPollerDiscoveryEventArgs> AssignedCustomPollerEventHandler;
        /// <summary>
        /// This is raised instead, once per collected node, when auto-assignment is off, and
        /// nothing is assigned then.
        /// </summary>
        public EventHandler<CustomPollerDiscoveryEventArgs> SupportedCustomPollerEventHandler;

        public SNMPDiscovery()
        {
            _autoAssignment = Settings.GetBool("snmpDiscovery", "autoAssignmentEnabled", true);
            // The value counts as whole seconds, because SetupRequest applies TimeSpan.FromSeconds
            // to it, so 1 gives each request a one-second timeout.
            _snmpTimeout = Settings.GetInt("snmpDiscovery", "snmpTimeout", 1);
        }

        public bool SupportsOID(int nodeId, string oid, SNMPQueryType queryType)
        {
            
            // The lookup goes through a fresh business-layer proxy, and a null result becomes an
            // ArgumentException here.
            Node node = GetNode(nodeId);
            if (node == null)
                throw new ArgumentException("nodeId is not a valid node in the database.");

            return SupportsOID(node, oid, queryType);
        }

        public bool SupportsOID(Node node, string oid, SNMPQueryType queryType)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            // Nodes without an SNMP version are rejected before a request is built.
            if (node.SNMPVersion == SNMPVersion.None)
                throw new ArgumentException(string.Format("Node[{0}] doesn't support SNMP ", node.ID));

            SNMPManager snmpManager = new SNMPManager();
            SNMPRequest request = null;
            // SetupRequest fills the request object that DefaultInfo supplies and returns that
            // same object.
            request = SetupRequest(snmpManager.DefaultInfo, node);
            request.QueryType = queryType;
            request.OIDs.Add(oid);

            string reason = "";
            bool succeeded = true;
            SNMPResponse response = snmpManager.Query(request, true);
            // The first returned value is inspected only when the query came back with ErrorNumber
            // 0, and any other result fails with the response's error description.
            if (response.ErrorNumber == 0)
            {
                // An empty value counts as a failure even when the returned OID would match.
                if (String.IsNullOrEmpty(response.OIDs.Item(0).Value))
                {
                    reason = "A value was not returned.";
                    succeeded = false;
                }
                else if (AreRelatedOids(oid, response.OIDs[0].OID))
                    succeeded = true;
                else
                {
                    reason = "The OID is not supported.";
                    succeeded = false;
                }
            }
            else
            {
                succeeded = false;
                reason = response.ErrorDescription;
            }

            // Failures are logged only at debug level, so the caller sees nothing but false.
            if (!succeeded && _log.IsDebugEnabled)
            {
                _log.DebugFormat("Error '{0}' for nodeid {1} - oid {2}", reason, node.ID, oid);
            }
            return succeeded;
        }

        /// <summary>
        /// Skips unmanaged and non-SNMP nodes and collects each node that answers a TableMIB query
        /// for conditionOID but lacks at least one poller of the group, whose name is matched
        /// without regard to case. For example, with group pollers 7 and 9, a node assigned only 7
        /// is collected.
        /// </summary>
        public void SynchronizaAssignedPollers(string conditionOID, string customPolerGroup)
        {
            if (String.IsNullOrEmpty(conditionOID))
                throw new ArgumentNullException("conditionOID");
            if (String.IsNullOrEmpty(customPolerGroup))
                throw new ArgumentNullException("customPolerGroup");

            // The handler passed here only logs business-layer exceptions, and the proxy is
            // disposed when the block ends.
            using (NPMBusinessLayerProxy businessProxy = NPMBusinessLayerProxy.CreateNPMBusinessLayerProxy(HandleNPMBusinessLayerException))
            {
                if (businessProxy == null)
                    throw new InvalidOperationException("Creating NPMBusinessLayerProxy failed");
                

                CustomPollers pollers = businessProxy.GetAllCustomPollers();
                if (pollers == null)
                    throw new InvalidOperationException("Creating CustomPollers failed");
                 


                // This LINQ query is deferred, so Any and Select below evaluate it again each
                // time. With an empty group, Any is false for every node, so nothing is collected
                // or fired.
                IEnumerable<CustomPoller> pollersInGroup = pollers.Where(n => n.GroupName.Equals(customPolerGroup, StringComparison.InvariantCultureIgnoreCase));
                List<Node> nodesWithoutPoller = new List<Node>();
                foreach (Node node in businessProxy.GetAllNodes())
                {
                    if (node.UnManaged || node.SNMPVersion == SNMPVersion.None)
                        continue;

                    // A failing query is logged and skipped, so one bad node does not stop the
                    // rest from being checked.
                    try
                    {
                        if (SupportsOID(node, conditionOID, SNMPQueryType.TableMIB))
                        {
                            if (pollersInGroup.Any(n => !businessProxy.IsAssigned(n.ID, node.ID, 0)))
                            {
                                nodesWithoutPoller.Add(node);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.Error(string.Format("Expcetion during resolving node {0} ({1})", node.ID, node.IpAddress), ex);
                    }
                
                }

                if (nodesWithoutPoller.Count != 0)
                {
                    if (AutoAssignment)
                    {
                        // One call sends the full list of group pollers for all collected nodes,
                        // not just the pollers each node was missing.
                        businessProxy.AssignCustomPollersToNodes(nodesWithoutPoller.Select(n => n.ID).ToList(), pollersInGroup.Select(n => n.ID).ToList());
                        foreach (Node node in nodesWithoutPoller)
                        {
                            FireAssignedCustomPoller(node, conditionOID, customPolerGroup);
                        }
                    }
                    else
                    {
                        foreach (Node node in nodesWithoutPoller)
                        {
                            FireSupportedCustomPoller(node, conditionOID, customPolerGroup);
                        }
                    }
                }
  
            }
            
        }

        private void FireAssignedCustomPoller(Node node, string oid, string pollerGroup)
        {
            // Nothing happens when no handler is attached.
            if (AssignedCustomPollerEventHandler != null)
            {
                AssignedCustomPollerEventHandler(this, new CustomPollerDiscoveryEventArgs(node, oid, pollerGroup));
            }
        }

        private void FireSupportedCustomPoller(Node node, string oid, string pollerGroup)
        {
            if (SupportedCustomPollerEventHandler != null)
            {
                SupportedCustomPollerEventHandler(this, new CustomPollerDiscoveryEventArgs(node, oid, pollerGroup));
            }
        }

        /// <summary>
        /// Compares dot-separated parts as whole strings. Querying 1.3.6.1.4.1.9.1 and getting
        /// 1.3.6.1.4.1.9.1.614 back matches all 8 query parts, so the result is true. Getting
        /// 1.3.6.1.4.1.9.10 back fails, because part "1" differs from "10".
        /// </summary>
        private static bool AreRelatedOids(string queryOid, string returnedOid)
        {
            if (queryOid.CompareTo(returnedOid) == 0) return true;   //are they equal?


            //Some audit servers will return a more explicit OID in the returned value.  For example, 
            //Querying 1.3.6.1.4.1.9.1
            //We may get 1.3.6.1.4.1.9.1.614 back.
            string[] queryItems = queryOid.Split('.');
            string[] returnedItems = returnedOid.Split('.');
            // A shorter returned OID cannot extend the query, and this check also keeps the loop
            // index inside returnedItems.
            if (queryItems.Length > returnedItems.Length) return false;  //unexpected
            for (int i = 0; i < queryItems.Length; i++)
            {
                if (queryItems[i].CompareTo(returnedItems[i]) != 0) return false; //The oids are not the same.
            }
            return true;
        }

        public Node GetNode(int nodeId)
        {
            // The proxy made here is disposed, as in SynchronizaAssignedPollers.
            using (NPMBusinessLayerProxy businessProxy = NPMBusinessLayerProxy.CreateNPMBusinessLayerProxy(HandleNPMBusinessLayerException))
            {
                return businessProxy.GetNode(nodeId);
            }
        }

        public int SNMPTimeout {get{return _snmpTimeout;}}
        public bool AutoAssignment { get { return _autoAssignment; } }

        void HandleNPMBusinessLayerException(Exception ex)
        {
            _log.Error("NPMBusinessLayer invoked exception", ex);
        }

        /// <summary>
        /// This overload always selects read-only credentials, which is what SupportsOID queries
        /// with.
        /// </summary>
        private SNMPRequest SetupRequest(SNMPRequest request, Node node)
        {
            return SetupRequest(request, node, false);
        }
        private SNMPRequest SetupRequest(SNMPRequest request, Node node, bool readWrite)
        {
            request.IPAddress = node.IpAddress;
            request.SNMPVersion = SNMPUtility.MapSnmpVersion(node.SNMPVersion);
            // SNMPPort is cast to int for the request's port.
            request.TargetPort = (int)node.SNMPPort;
            request.Timeout = TimeSpan.FromSeconds(SNMPTimeout);
            request.MaxReps = 10;

            SnmpCredentials c = readWrite ? node.ReadWriteCredentials : node.ReadOnlyCredentials;

            // SNMPv3 puts the user name, privacy and auth settings on the session handle, while
            // any other version sets only the community string.
            if (node.SNMPVersion == ValteMex.NPM.Common.Models.SNMPVersion.SNMP3)
            {
                request.SessionHandle.Username = c.SNMPv3UserName;
                request.SessionHandle.PrivacyType = SNMPUtility.MapPrivacyType(c.SNMPv3PrivacyType);
                request.SessionHandle.PrivacyPassword = c.SNMPv3PrivacyPassword;
                request.SessionHandle.AuthType = SNMPUtility.MapAuthType(c.SNMPv3AuthType);
                request.SessionHandle.AuthPassword = c.SNMPv3AuthPassword;
            }
            else
            {
                request.Community = c.CommunityString;
            }

            return request;
        }

    }
}
