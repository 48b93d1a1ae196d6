/*
 * Stores interface index maps per node: load all keyed by node ID, insert or update one, or remove
 * one.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    internal interface INetFlowIfIndexMappingDAL
    {
        Dictionary<int, Dictionary<int, int>> GetAllIfIndexMappings();
        void InsertOrUpdateIndexMappingForNode(int nodeId, Dictionary<int, int> indexMapping);
        void RemoveIndexMappingForNode(int nodeId);
    }
}
