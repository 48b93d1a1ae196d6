// Stand-in for the platform's business-layer server: hosts INPMBusinessLayerService at
// net.tcp://127.0.0.1:{port}/orion/npm/businesslayer (security mode None) over in-memory nodes, custom
// pollers, assignments and SNMP values that its caller fills. It polls no device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ValteMex.NPM.BusinessLayer;
using ValteMex.NPM.Common;
using ValteMex.NPM.Common.Models;

namespace ValteMex.Orion.BusinessLayer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class NPMBusinessLayerServer : INPMBusinessLayerService, IDisposable
    {
        private readonly ServiceHost host;
        private readonly HashSet<string> assignments = new HashSet<string>();

        public Nodes Nodes { get; } = new Nodes();
        public CustomPollers CustomPollers { get; } = new CustomPollers();
        /// <summary>SNMP values per node ID: OID to value.</summary>
        public Dictionary<int, Dictionary<string, string>> SnmpValues { get; } = new Dictionary<int, Dictionary<string, string>>();

        public NPMBusinessLayerServer(int port)
        {
            host = new ServiceHost(this);
            host.AddServiceEndpoint(typeof(INPMBusinessLayerService), new NetTcpBinding(SecurityMode.None),
                string.Format("net.tcp://127.0.0.1:{0}/orion/npm/businesslayer", port));
            host.Open();
        }

        public Nodes GetAllNodes()
        {
            return Nodes;
        }

        public Node GetNode(int nodeId)
        {
            Node node = Nodes.FindByID(nodeId);
            if (node == null)
                throw MessageUtilities.NewFaultException<NPMFaultContract>(new ArgumentException("Node " + nodeId + " does not exist", "nodeId"));
            return node;
        }

        public CustomPollers GetAllCustomPollers()
        {
            return CustomPollers;
        }

        public bool IsAssigned(Guid customPollerID, int nodeID, int interfaceID)
        {
            lock (assignments)
                return assignments.Contains(Key(customPollerID, nodeID, interfaceID));
        }

        public CustomPollerAssignments AssignCustomPollersToNodes(List<int> nodeIds, List<Guid> customPollerIds)
        {
            lock (assignments)
                foreach (int nodeId in nodeIds)
                    foreach (Guid pollerId in customPollerIds)
                        assignments.Add(Key(pollerId, nodeId, 0));
            return new CustomPollerAssignments();
        }

        /// <summary>Answers "N:{nodeId}" with the node's values whose OID starts with <paramref name="oid"/>.</summary>
        public bool SNMPQuery(string netObject, string oid, string snmpGetType, out Dictionary<string, string> response)
        {
            response = new Dictionary<string, string>();
            int nodeId;
            Dictionary<string, string> values;
            if (!netObject.StartsWith("N:") || !int.TryParse(netObject.Substring(2), out nodeId) || !SnmpValues.TryGetValue(nodeId, out values))
                return false;
            foreach (KeyValuePair<string, string> value in values.Where(v => v.Key == oid || v.Key.StartsWith(oid + ".")))
                response.Add(value.Key, value.Value);
            return response.Count > 0;
        }

        public void Dispose()
        {
            MessageUtilities.ShutdownCommunicationObject(host);
        }

        private static string Key(Guid customPollerID, int nodeID, int interfaceID)
        {
            return customPollerID + "/" + nodeID + "/" + interfaceID;
        }
    }
}
