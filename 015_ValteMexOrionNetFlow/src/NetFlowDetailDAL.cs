/*
 * Runs the NetFlow stored procedures that manage per-node, per-interval detail tables, each named
 * by GetTableName, so node 12 and interval 3 give NetFlowDetail_12_3. CreateDetailTable builds a
 * table and then refreshes the node's detail view. DropDetailTables, CollapseDetailTables and
 * UpdateDetailTableView pass their arguments straight to procedures, and InsertFlows bulk-copies
 * reader rows into the table for a node and interval. The enumeration properties are iterators, so
 * their commands and readers open only when enumeration starts and are disposed when it ends or
 * the enumerator is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Represents primary data of NetFlow data flows.
    /// </summary>
    internal class NetFlowDetailDAL : INetFlowDetailDAL
    {
        private static readonly Log _log = new Log();

        private static readonly System.Threading.Semaphore _updateViewSemaphore = new System.Threading.Semaphore(2, 2);
        private static readonly object _updateViewLock = new object();

        #region INetFlowDetailDAL Members

        public void CreateDetailTable(int nodeID, int interval)
        {
            const string commandText = 
                "EXEC dbo.swsp_NetFlowCreateDetailTable @NodeID, @NodeTable, @IndexCreate";
            // The table is created first; if this call throws, the view procedure below never runs
            // and nothing is logged.
            using (var command = SqlHelper.GetTextCommand(commandText))
            {
                command.Parameters.AddWithValue("@NodeID", nodeID);
                command.Parameters.AddWithValue("@NodeTable", GetTableName(nodeID, interval));
                command.Parameters.AddWithValue("@IndexCreate", 1);
                SqlHelper.ExecuteNonQuery(command);
            }
            
            const string commandText2 = 
                "EXEC dbo.swsp_NetFlowUpdateDetailView @NodeID, 0, @CreatedView OUTPUT";
            using (var command = SqlHelper.GetTextCommand(commandText2))
            {
                command.Parameters.AddWithValue("@NodeID", nodeID);
                // The output parameter is built by hand to give it the bit type and Output
                // direction; its Value is filled only after ExecuteNonQuery returns.
                var createdParameter = new SqlParameter("@CreatedView", SqlDbType.Bit, 1);
                createdParameter.Direction = ParameterDirection.Output;
                command.Parameters.Add(createdParameter);
                SqlHelper.ExecuteNonQuery(command);
                bool created = (bool)createdParameter.Value;
            }
            _log.InfoFormat("Created {0} table.", GetTableName(nodeID, interval));
        }

        public void DropDetailTables(int nodeID, int maxTablesToDrop, int intervalAndOlder)
        {
            const string commandText = "EXEC dbo.swsp_NetFlowDropDetailTables @NodeID, @MaxTablesToDrop, @IntervalsOlderThan";
            using (var command = SqlHelper.GetTextCommand(commandText))
            {
                command.Parameters.AddWithValue("@NodeID", nodeID);
                command.Parameters.AddWithValue("@MaxTablesToDrop", maxTablesToDrop);
                command.Parameters.AddWithValue("@IntervalsOlderThan", intervalAndOlder);
                // The procedure's scalar result is cast to string, and the log line is written
                // only when that string is non-empty.
                var tablesDropped = (string)SqlHelper.ExecuteScalar(command);
                if (!String.IsNullOrEmpty(tablesDropped))
                {
                    _log.InfoFormat("Tables dropped: {0}", tablesDropped);
                }
            }
        }

        public int CollapseDetailTables(int nodeID, int maxTablesToCollapse, int highestInterval, int lowestInterval)
        {
            const string commandText = 
                "EXEC dbo.swsp_NetFlowDetailCollapseQuery @NodeID, @MaxTablesToCollapse, @HighestInterval, @LowestInterval";
            using (var command = SqlHelper.GetTextCommand(commandText))
            {
                command.Parameters.AddWithValue("@NodeID", nodeID);
                command.Parameters.AddWithValue("@MaxTablesToCollapse", maxTablesToCollapse);
                command.Parameters.AddWithValue("@HighestInterval", highestInterval);
                command.Parameters.AddWithValue("@LowestInterval", lowestInterval);
                // Convert.ToInt32 turns a null scalar into 0, so the logged and returned count is
                // then 0.
                var rowCount = Convert.ToInt32(SqlHelper.ExecuteScalar(command));
                
                _log.InfoFormat("{0} rows added to NetFlowSummary1 from detail tables with node ID of {1}", rowCount, nodeID);
                
                return rowCount;
            }
        }

        public void UpdateDetailTableView(int nodeID, int ignoreIntervalsOlderThan)
        {
            const string commandText = "EXEC dbo.swsp_NetFlowUpdateDetailView @NodeID, @IgnoreIntervalsOlderThan";
            using (var command = SqlHelper.GetTextCommand(commandText))
            {
                command.Parameters.AddWithValue("@NodeID", nodeID);
                command.Parameters.AddWithValue("@IgnoreIntervalsOlderThan", ignoreIntervalsOlderThan);
                SqlHelper.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Gets count of detail tables.
        /// </summary>
        public IEnumerable<KeyValuePair<int, int>> GetDetailTablesCount
        {
            get
            {
                // Each row yields column 0 as the key and column 1 as the value, both read as
                // 32-bit integers; nothing runs until the caller enumerates.
                using (var command = SqlHelper.GetStoredProcCommand("swsp_NetFlowGetDetailTablesCount"))
                using (var reader = SqlHelper.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        yield return new KeyValuePair<int, int>(reader.GetInt32(00), reader.GetInt32(01));
                    }
                }
            }
        }
        public IEnumerable<int> NodesOfDetailTables
        {
            get
            {
                using (var command = SqlHelper.GetStoredProcCommand("swsp_NetFlowEnumerateNodesOfDetailTables"))
                using (var reader = SqlHelper.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        // Yields column 0 of each row as a node ID, one per row, in the order the
                        // procedure returns them.
                        yield return reader.GetInt32(00);
                    }
                }
            }
        }

        public IEnumerable<DetailTableInfo> DetailTables
        {
            get
            {
                const string commandText = "EXEC dbo.swsp_NetFlowEnumerateDetailTables";
                // Unlike the other enumerations, this one passes the EXEC statement to the text
                // overload of ExecuteReader.
                using (var reader = SqlHelper.ExecuteReader(commandText))
                {
                    while (reader.Read())
                    {
                        // The struct is reset and filled from columns 0 to 2 for every row, and
                        // each yield hands out its own copy.
                        DetailTableInfo tableInfo = default(DetailTableInfo);
                        tableInfo.TableName = reader.GetString(0);
                        tableInfo.NodeID = reader.GetInt32(1);
                        tableInfo.Interval = reader.GetInt32(2);
                        yield return tableInfo;
                    }
                }
            }
        }

        public void InsertFlows(int nodeID, int interval, IDataReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // The bulk copy targets the same name CreateDetailTable builds for this node and
            // interval, so the reader's rows land in that table.
            SqlHelperExtensions.ExecuteBulkCopy(GetTableName(nodeID, interval), reader);
        }
        #endregion

        private static string GetTableName(int nodeID, int interval)
        {
            return string.Format("NetFlowDetail_{0}_{1}", nodeID, interval);
        }
    }
}
