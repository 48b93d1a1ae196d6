/*
 * Declares the per-node state of detailed flow data: the last interval each node processed and how
 * old its details may grow, with one update that takes the caller's connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Per-node state of the detailed flow data, as NetFlowDetailStateDAL stores it.
    /// </summary>
    internal interface INetFlowDetailStateDAL
    {
        void AddNewNode(int nodeID, int lastIntervalProcessed);
        bool TryGetLastIntervalProcessed(int nodeID, out int lastInterval);
        void UpdateLastIntervalProcessed(int nodeID, int lastIntervalProcessed);
        /// <summary>
        /// Lets the interval update run inside the caller's own SQL transaction.
        /// </summary>
        void UpdateLastIntervalProcessed(int nodeID, int lastIntervalProcessed, SqlConnection connection, SqlTransaction transaction);
        TimeSpan GetMaxDetailAge(int nodeId);
        IList<int> GetAllNodeIds();
    }
}
