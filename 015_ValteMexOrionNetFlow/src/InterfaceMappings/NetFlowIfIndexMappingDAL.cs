/*
 * Stores, per node, the mapping from the interface index seen in flows to the SNMP ifIndex.
 * Reading loads every row into a dictionary of nodes, each holding flow index to SNMP index.
 * Saving a node replaces all its rows inside one transaction. Removing deletes them outside any
 * transaction through the same delete helper.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    /// <summary>
    /// The interface index mappings of the nodes (NetFlowIfIndexMapping: NodeID, FlowIfIndex, SnmpIfIndex).
    /// </summary>
    internal class NetFlowIfIndexMappingDAL : INetFlowIfIndexMappingDAL
    {
        public Dictionary<int, Dictionary<int, int>> GetAllIfIndexMappings()
        {
            var result = new Dictionary<int, Dictionary<int, int>>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT NodeID, FlowIfIndex, SnmpIfIndex FROM NetFlowIfIndexMapping"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    Dictionary<int, int> node;
                    // The first row of a node creates its inner dictionary and later rows add to
                    // it; a repeated FlowIfIndex keeps the last row read.
                    if (!result.TryGetValue(reader.GetInt32(0), out node))
                        result.Add(reader.GetInt32(0), node = new Dictionary<int, int>());
                    node[reader.GetInt32(1)] = reader.GetInt32(2);
                }
            }
            return result;
        }

        public void InsertOrUpdateIndexMappingForNode(int nodeId, Dictionary<int, int> indexMapping)
        {
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                // Deleting first, inside the transaction, makes the save a full replacement: flow
                // indexes absent from indexMapping are gone after Commit. If any insert throws,
                // disposing the uncommitted transaction rolls it back and the old rows stay.
                Delete(nodeId, connection, transaction);
                foreach (KeyValuePair<int, int> pair in indexMapping)
                {
                    // One INSERT runs per pair, so an empty mapping leaves the node with no rows.
                    using (SqlCommand cmd = SqlHelper.GetTextCommand("INSERT INTO NetFlowIfIndexMapping (NodeID, FlowIfIndex, SnmpIfIndex) VALUES (@NodeID, @FlowIfIndex, @SnmpIfIndex)"))
                    {
                        cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeId;
                        cmd.Parameters.Add("@FlowIfIndex", SqlDbType.Int).Value = pair.Key;
                        cmd.Parameters.Add("@SnmpIfIndex", SqlDbType.Int).Value = pair.Value;
                        SqlHelper.ExecuteNonQuery(cmd, connection, transaction);
                    }
                }
                transaction.Commit();
            }
        }

        public void RemoveIndexMappingForNode(int nodeId)
        {
            Delete(nodeId, null, null);
        }

        private static void Delete(int nodeId, SqlConnection connection, SqlTransaction transaction)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("DELETE FROM NetFlowIfIndexMapping WHERE NodeID = @NodeID"))
            {
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeId;
                SqlHelper.ExecuteNonQuery(cmd, connection, transaction);
            }
        }
    }
}
