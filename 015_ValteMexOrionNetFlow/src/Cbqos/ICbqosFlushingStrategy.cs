/*
 * Splits CBQoS results, keyed by node ID, into array batches to flush.
 */
using System.Collections.Generic;


namespace ValteMex.Orion.NetFlow.Cbqos
{
    interface ICbqosFlushingStrategy
    {
        List<CbqosResult[]> GroupResultsToFlush(Dictionary<int, List<CbqosResult>> nodeResults);
    }
}
