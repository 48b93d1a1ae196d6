/*
 * Reads and writes per-node rows of the NetFlowDetailState table, which hold the last processed
 * interval and how many minutes of detail data the node keeps. A node is added with AddNewNode.
 * After that, TryGetLastIntervalProcessed reads its interval and UpdateLastIntervalProcessed
 * advances it, optionally inside a caller's transaction. Each method builds its own command
 * through SqlHelper, and the class keeps no state between calls.
 */
namespace ValteMex.Orion.NetFlow
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using ValteMex.Orion.Common;

    internal class NetFlowDetailStateDAL : INetFlowDetailStateDAL
    {
        public void AddNewNode(int nodeID, int lastIntervalProcessed)
        {
            // Seeds MaxDetailAgeMinutes from the global default setting. If that setting row is
            // absent or NULL, the variable stays NULL and COALESCE stores 60.
            string sql = @"declare @MaxDetailAgeMinutes int
                                   select @MaxDetailAgeMinutes = Value from NetFlowGlobalSettings where KeyName = 'RetainUncompressedDataInMinutesDefault'

                                   INSERT INTO NetFlowDetailState (NodeID, LastIntervalProcessed, MaxDetailAgeMinutes) 
	                                    select @NodeID, @LastIntervalProcessed, COALESCE(@MaxDetailAgeMinutes, 60)";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeID;
                cmd.Parameters.Add("@LastIntervalProcessed", SqlDbType.Int).Value = lastIntervalProcessed;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        public bool TryGetLastIntervalProcessed(int nodeID, out int lastInterval)
        {
            string sql = "SELECT LastIntervalProcessed FROM NetFlowDetailState WHERE NodeID = @NodeID";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeID;
                object result = SqlHelper.ExecuteScalar(cmd);
                // A null scalar is taken to mean the node has no row. In that case lastInterval is
                // set to 0 and false is returned, so callers check the return value rather than
                // testing for 0.
                if (result == null)
                {
                    lastInterval = 0;
                    return false;
                }

                lastInterval = (int)result;
                return true;
            }
        }

        public void UpdateLastIntervalProcessed(int nodeID, int lastIntervalProcessed)
        {
            UpdateLastIntervalProcessed(nodeID, lastIntervalProcessed, null, null);
        }

        /// <summary>
        /// Passing a connection and transaction lets this update commit or roll back together with
        /// the caller's other work. An UPDATE whose NodeID matches no row changes nothing and
        /// raises no error.
        /// </summary>
        public void UpdateLastIntervalProcessed(int nodeID, int lastIntervalProcessed, SqlConnection connection, SqlTransaction transaction)
        {
            string sql = "UPDATE NetFlowDetailState SET LastIntervalProcessed=@LastIntervalProcessed WHERE NodeID=@NodeID";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@LastIntervalProcessed", SqlDbType.Int).Value = lastIntervalProcessed;
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeID;
                SqlHelper.ExecuteNonQuery(cmd, connection, transaction);
            }
        }

        public TimeSpan GetMaxDetailAge(int nodeId)
        {
            string sql = "SELECT [MaxDetailAgeMinutes] FROM [NetFlowDetailState] WHERE NodeID=@NodeID";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeId;
                // Stored minutes become a TimeSpan, so 60 gives one hour. The scalar is unboxed
                // straight to int, so a node with no row, or a NULL value, throws instead of
                // returning a default.
                return TimeSpan.FromMinutes(((int)SqlHelper.ExecuteScalar(cmd)));
            }
        }


        /// <summary>
        /// Returns the NodeID of every row, in no guaranteed order. An empty table gives an empty
        /// list.
        /// </summary>
        public IList<int> GetAllNodeIds()
        {
            List<int> nodeIds = new List<int>();
            string sql = "SELECT NodeID FROM NetFlowDetailState";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                using (var reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        nodeIds.Add(reader.GetInt32(0));
                    }
                }
            }
            return nodeIds;
        }
    }
}
