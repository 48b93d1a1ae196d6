/*
 * Turns a node's raw SNMP results into a CBQoS result, flushes batches, and classifies results.
 */
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    interface ICbqosResultProcessor
    {
        CbqosResult ProcessResults(int nodeId, SnmpJobResults results);

        void FlushResult(CbqosResult[] result);

        bool IsCbqosSupported(SnmpJobResults results);

        bool IsAvailabilityJob(SnmpJobResults results);
    }
}
