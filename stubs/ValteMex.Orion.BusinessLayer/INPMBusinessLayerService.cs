// Stand-in for the platform's business-layer server: the part of the NPMBusinessLayer service contract
// that 015 calls, under the same contract name, namespace, operation names and parameters as 006's client
// contract INPMBusinessLayer, so that its proxy talks to this server.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValteMex.NPM.Common;
using ValteMex.NPM.Common.Models;

namespace ValteMex.Orion.BusinessLayer
{
    [ServiceContract(Name = "NPMBusinessLayer", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public interface INPMBusinessLayerService
    {
        [OperationContract(Name = "GetAllNodes")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Nodes GetAllNodes();

        [OperationContract(Name = "GetNode")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        Node GetNode(int nodeId);

        [OperationContract(Name = "GetAllCustomPollers")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollers GetAllCustomPollers();

        [OperationContract(Name = "IsAssigned")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool IsAssigned(Guid customPollerID, int nodeID, int interfaceID);

        [OperationContract(Name = "AssignCustomPollersToNodes")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        CustomPollerAssignments AssignCustomPollersToNodes(List<int> nodeIds, List<Guid> customPollerIds);

        [OperationContract(Name = "SNMPQuery")]
        [FaultContract(typeof(NPMFaultContract))]
        [NetDataContractFormat]
        bool SNMPQuery(string netObject, string oid, string snmpGetType, out Dictionary<string, string> response);
    }
}
