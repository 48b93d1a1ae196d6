/*
 * Takes raw SNMP job results per node and raises an event with the node ID and a flag.
 */
using System;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    interface ICbqosResultManager
    {
        void AddResult(int nodeId, SnmpJobResults results);

        event Action<int, bool> ResultProcessed;
    }
}
