/*
 * Declares the per-node, per-interval detail table operations: creating a table, dropping or
 * collapsing older tables with a cap per call, refreshing a node's view, listing tables and nodes,
 * and bulk-inserting flows from a data reader.
 */
using System.Collections.Generic;
using System.Data;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The detail tables of flow data, per node and interval (NetFlowDetailDAL).
    /// </summary>
    internal interface INetFlowDetailDAL
    {
        void CreateDetailTable(int nodeID, int interval);
        void DropDetailTables(int nodeID, int maxTablesToDrop, int intervalAndOlder);
        int CollapseDetailTables(int nodeID, int maxTablesToCollapse, int highestInterval, int lowestInterval);
        void UpdateDetailTableView(int nodeID, int ignoreIntervalsOlderThan);
        IEnumerable<KeyValuePair<int, int>> GetDetailTablesCount { get; }
        IEnumerable<int> NodesOfDetailTables { get; }
        IEnumerable<DetailTableInfo> DetailTables { get; }
        void InsertFlows(int nodeID, int interval, IDataReader reader);
    }
}
