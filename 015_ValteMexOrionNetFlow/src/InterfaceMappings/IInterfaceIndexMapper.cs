/*
 * Per-node maps between flow interface indexes and SNMP interface indexes: lookup, presence
 * checks, add or update, remove, and an asynchronous fetch that also updates a state dictionary.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    internal interface IInterfaceIndexMapper
    {
        int GetSnmpInterfaceIndex(int nodeId, int flowInterfaceIndex);
        void AddOrUpdateInterfaceMappingForNode(int nodeId, Dictionary<int, int> indexMapping);
        void RemoveInterfaceMappingForNode(int nodeId);
        bool ContainsInterfaceMappingForNode(int nodeId);
        void GetIfMappingAndUpdateStateDictAsync(int nodeId);
        bool ContainsInterfaceMappingIndexForNode(int nodeId, int flowInterfaceIndex);
    }
}
