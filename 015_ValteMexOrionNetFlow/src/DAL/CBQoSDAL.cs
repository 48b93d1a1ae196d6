/*
 * Stores CBQoS poll results and poll-job records in SQL Server. The instance CollectData drops
 * null or invalid results and bulk-copies their five SNMP tables into stage tables, each row led
 * by the node ID and received time. It then calls the static CollectData, which runs the stored
 * procedure over the staged rows. Poll jobs are kept per node and engine: StorePollJob replaces
 * the pair's row, RemovePollJob deletes it and GetAllPollJobs loads all of them keyed by job GUID.
 * EnableCBQoS writes "1" or "0" to the global setting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.Cbqos;

namespace ValteMex.Orion.NetFlow.DAL
{
    /// <summary>
    /// CBQoS storage: the polled SNMP tables of each node are staged and then turned into class-map
    /// statistics by dbo.swsp_CBQoSCollectData, which also names the CBQoS interfaces that are not
    /// monitored flow sources; the poll jobs are kept per node and engine.
    /// </summary>
    internal class CBQoSDAL : ICbqosDAL
    {
        private static readonly Log _log = new Log();

        /// <summary>A poll job of a node on an engine.</summary>
        internal class PollerJob
        {
            public PollerJob(int nodeId, int engineId, Guid jobId)
            {
                NodeID = nodeId;
                EngineID = engineId;
                JobID = jobId;
            }

            public int NodeID { get; private set; }
            public int EngineID { get; private set; }
            public Guid JobID { get; private set; }
        }

        public static void EnableCBQoS(bool enabled)
        {
            // An UPDATE only; when no CBQoSEnabled row exists, nothing changes.
            const string sql = @"UPDATE NetFlowGlobalSettings SET Value = @Value WHERE KeyName = 'CBQoSEnabled'";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@Value", SqlDbType.VarChar, 10).Value = enabled ? "1" : "0";
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Turns the staged CBQoS data into statistics; true when some CBQoS interfaces are not
        /// monitored flow sources, which are then listed.
        /// </summary>
        public static bool CollectData(out List<NodeInterfaceID> unmonitoredInterfaces)
        {
            // Created before the query runs, so callers get an empty list rather than null when no
            // rows come back.
            unmonitoredInterfaces = new List<NodeInterfaceID>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_CBQoSCollectData"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                // Each row returned is one CBQoS interface that is not a monitored flow source.
                while (reader.Read())
                {
                    unmonitoredInterfaces.Add(new NodeInterfaceID
                    {
                        NodeId = DatabaseFunctions.GetInt32(reader, "NodeID"),
                        InterfaceId = DatabaseFunctions.GetInt32(reader, "InterfaceID"),
                        InterfaceIndex = DatabaseFunctions.GetInt32(reader, "InterfaceIndex"),
                        InterfaceName = DatabaseFunctions.GetString(reader, "InterfaceName"),
                        IPAddress = DatabaseFunctions.GetString(reader, "IP_Address")
                    });
                }
            }
            return unmonitoredInterfaces.Count > 0;
        }

        public void CollectData(CbqosResult[] data)
        {
            // Null results and those whose IsValid is false are dropped. With none left, nothing
            // is staged and the procedure is not run.
            var valid = data.Where(r => r != null && r.IsValid).ToList();
            if (valid.Count == 0)
                return;

            // The five stage tables are written before the procedure runs. Each row's values must
            // follow the column names given beside them: a service-policy row is NodeID,
            // ReceivedTime, PolicyIndex, InterfaceType, PolicyDirection, InterfaceIndex.
            Stage("NetFlowCBQoSServicePolicyStage", new[] { "PolicyIndex", "InterfaceType", "PolicyDirection", "InterfaceIndex" },
                valid.SelectMany(r => r.ServicePolicyTable.Select(p => Row(r, p.PolicyIndex, p.InterfaceType, p.PolicyDirection, p.InterfaceIndex))));
            Stage("NetFlowCBQoSObjectsStage", new[] { "PolicyIndex", "ObjectsIndex", "ConfigIndex", "ObjectsType", "ParentObjectsIndex" },
                valid.SelectMany(r => r.ObjectsTable.Select(o => Row(r, o.PolicyIndex, o.ObjectsIndex, o.ConfigIndex, o.ObjectsType, o.ParentObjectsIndex))));
            Stage("NetFlowCBQoSPolicyMapStage", new[] { "ConfigIndex", "PolicyMapName", "PolicyMapDesc" },
                valid.SelectMany(r => r.PolicyMapConfigTable.Select(p => Row(r, p.ConfigIndex, p.PolicyMapName, p.PolicyMapDesc))));
            Stage("NetFlowCBQoSClassMapStage", new[] { "ConfigIndex", "ClassMapName", "ClassMapDesc", "ClassMapInfo" },
                valid.SelectMany(r => r.ClassMapConfigTable.Select(c => Row(r, c.ConfigIndex, c.ClassMapName, c.ClassMapDesc, c.ClassMapInfo))));
            Stage("NetFlowCBQoSStatsStage", new[] { "PolicyIndex", "ObjectsIndex", "StatType", "StatDescr", "RetrieveTime", "StatValue" },
                valid.SelectMany(r => r.ClassMapStatsTable.Select(s => Row(r, s.PolicyIndex, s.ObjectsIndex, s.StatType, s.StatDescr, s.RetrieveTime, s.StatValue))));

            List<NodeInterfaceID> unmonitored;
            // Runs the procedure over everything staged; the unmonitored interfaces it returns are
            // only counted in the log here.
            if (CollectData(out unmonitored))
                _log.InfoFormat("CBQoS data collected; {0} CBQoS interfaces are not monitored flow sources.", unmonitored.Count);
        }

        private static object[] Row(CbqosResult result, params object[] values)
        {
            // Two leading slots hold the node ID and received time. Three values, for example,
            // give the five-element row NodeId, ReceivedTime, v1, v2, v3.
            var row = new object[values.Length + 2];
            row[0] = result.NodeId;
            row[1] = result.ReceivedTime;
            values.CopyTo(row, 2);
            return row;
        }

        /// <summary>
        /// The rows of one staged table: NodeID and ReceivedTime, then the named columns.
        /// </summary>
        internal static DataTable CreateStageTable(string tableName, string[] columns, IEnumerable<object[]> rows)
        {
            var table = new DataTable(tableName);
            table.Columns.Add("NodeID", typeof(int));
            table.Columns.Add("ReceivedTime", typeof(DateTime));
            // RetrieveTime is the only named column typed DateTime; every other named column is a
            // string.
            foreach (string column in columns)
                table.Columns.Add(column, column == "RetrieveTime" ? typeof(DateTime) : typeof(string));
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        private static void Stage(string tableName, string[] columns, IEnumerable<object[]> rows)
        {
            using (DataTable table = CreateStageTable(tableName, columns, rows))
            using (IDataReader reader = table.CreateDataReader())
            {
                // An empty table skips the bulk copy, though its reader is still created and
                // disposed.
                if (table.Rows.Count > 0)
                    SqlHelperExtensions.ExecuteBulkCopy(tableName, reader);
            }
        }

        public void StorePollJob(int nodeId, int engineId, Guid pollJobGuid)
        {
            // Delete and insert run as one batch, so the pair's earlier job row is replaced by
            // this one.
            const string sql = @"DELETE FROM NetFlowCBQoSPollJobs WHERE NodeID = @NodeID AND EngineID = @EngineID
INSERT INTO NetFlowCBQoSPollJobs (NodeID, EngineID, JobID) VALUES (@NodeID, @EngineID, @JobID)";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeId;
                cmd.Parameters.Add("@EngineID", SqlDbType.Int).Value = engineId;
                cmd.Parameters.Add("@JobID", SqlDbType.UniqueIdentifier).Value = pollJobGuid;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        public void RemovePollJob(int nodeId, int engineId)
        {
            // Removes every row of the node and engine pair; no row is not an error.
            const string sql = @"DELETE FROM NetFlowCBQoSPollJobs WHERE NodeID = @NodeID AND EngineID = @EngineID";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeId;
                cmd.Parameters.Add("@EngineID", SqlDbType.Int).Value = engineId;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        public Dictionary<Guid, PollerJob> GetAllPollJobs()
        {
            var jobs = new Dictionary<Guid, PollerJob>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT NodeID, EngineID, JobID FROM NetFlowCBQoSPollJobs"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var job = new PollerJob(reader.GetInt32(0), reader.GetInt32(1), reader.GetGuid(2));
                    // Keyed by JobID; when two rows share a GUID, the last one read replaces the
                    // earlier instead of throwing.
                    jobs[job.JobID] = job;
                }
            }
            return jobs;
        }
    }
}
