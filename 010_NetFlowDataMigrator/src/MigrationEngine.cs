/*
 * Converts the old FlowStats table into the newer per-node detail tables, summary tables, state
 * rows and source list, or, with TruncateDataOnly, just removes it. Migrate checks the required
 * tables, then runs each step as a SQL batch built by SQL and sent through SqlHelper, and drops
 * FlowStats last because every earlier step reads from it. Each step raises MigrationStatusChanged
 * with a percentage from a fixed range (2, 3–60, 61–90, 91, 95, 98, 100). State rows get interval
 * numbers from GetInterval, which counts 15-minute buckets since the epoch.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Logging;

namespace NetFlowDataMigrator
{
    class MigrationEngine
    {
        protected static readonly Log log = new Log();
        /// <summary>
        /// Interval zero starts at this instant; GetInterval counts 15-minute buckets from here.
        /// </summary>
        private static readonly DateTime epoch = new DateTime(1970, 1, 1);

        private bool truncateDataOnly;

        public bool TruncateDataOnly
        {
            get { return truncateDataOnly; }
            set { truncateDataOnly = value; }
        }

        public event EventHandler<MigrationStatusChangedEventArgs> MigrationStatusChanged;

        public static bool ConnectionStringAvailable
        {
            get
            {
                // Any exception while reading the configuration counts as having no connection
                // string.
                try
                {
                    return ! string.IsNullOrEmpty(OrionConfiguration.ConnectionString);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public MigrationEngine()
        {
            truncateDataOnly = false;
        }

        public bool DatabaseHasFlowStatsTable()
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(SQL.HasFlowStatsTable()))
            {
                // The batch selects a literal 1 or 0, so the scalar casts straight to int.
                int result = (int) SqlHelper.ExecuteScalar(cmd);
                return (result == 1);
            }
        }

        public bool DatabaseHasNetFlowSourcesTable()
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(SQL.HasNetFlowSourcesTable()))
            {
                int result = (int) SqlHelper.ExecuteScalar(cmd);
                return (result == 1);
            }
        }

        public void Migrate()
        {
            RaiseMigrationStatusChanged(2, "Begining data migration");

            // Both paths need FlowStats, because even the delete-only path truncates and drops it.
            if (!DatabaseHasFlowStatsTable())
            {
                throw new ApplicationException("The database does not have a FlowStats table.  There is nothing to convert.");
            }

            if(!TruncateDataOnly)
            {
                if (!DatabaseHasNetFlowSourcesTable())
                {
                    throw new ApplicationException("The database does not appear to be a NTA 2.0 or greater database.  You must install a newer version of NTA before your data can be migrated.");
                }

                // Details must come before the summaries and state, and RemoveFlowStats must come
                // after all of them, since each of these reads FlowStats.
                MigrateDetailNodes(3, 60);
                MigrateSummaryFlows(61, 90);
                UpdateSummaryState(91);
                UpdateNetFlowSources(95);
            }
           
            // This runs on both paths, so after a full migration the source data is gone.
            RemoveFlowStats(98);            
            
            RaiseMigrationStatusChanged(100, "Migration complete.");
        }

        public void RemoveFlowStats(int startPercent)
        {
            RaiseMigrationStatusChanged(startPercent, "Deleting verison 1.0 flow data.");
            ExecuteNonQuery(SQL.RemoveFlowStats());
        }

        IList<int> GetNodeIds()
        {
            List<int> list = new List<int>();

            using (SqlCommand cmd = SqlHelper.GetTextCommand(SQL.DistinctNodes()))
            using (System.Data.IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Each row holds one NodeID from FlowStats; the query makes them distinct.
                    list.Add(DatabaseFunctions.GetInt32(reader, 0));
                }
            }

            return list;
        }

        private static int GetInterval(DateTime dateTime)
        {
            // The cast truncates toward zero: 1970-01-01 01:07 is 67 minutes, and 67/15 gives
            // interval 4.
            return (int) ((dateTime - epoch).TotalMinutes/15);
        }

        static int ExecuteNonQuery(string sql)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                return SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        private static int GetPreviousInterval(string sql, int defaultInterval)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            using (System.Data.IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                int interval = defaultInterval;

                // Only the first column of the first row is read; the queries passed here return a
                // single min value.
                if (reader.Read())
                {
                    DateTime dtinterval = DatabaseFunctions.GetDateTime(reader, 0);

                    // A MinValue result keeps the default. Otherwise, an earliest date 40 minutes
                    // after the epoch gives interval 2, which is then backed up to 1.
                    if (dtinterval != DateTime.MinValue)
                    {
                        interval = GetInterval(dtinterval);

                        // Back up a interval to ensure we got all flows that could possibly exist in this node
                        interval--;
                    }
                }

                return interval;
            }
        }

        private void MigrateDetailNodes(int startPercent, int endPercent)
        {
            RaiseMigrationStatusChanged(startPercent, "Loading list of collectors");
            IList<int> nodeIds = GetNodeIds();
            int range = endPercent - startPercent;
            // Integer division, with Math.Max keeping an empty list from dividing by zero. With 4
            // nodes the range is 57 and the step 14, so the reported values are 3, 17, 31 and 45.
            // With more than 57 nodes the step is 0 and the percentage stays at 3.
            int step = range/Math.Max(nodeIds.Count, 1);
            int percentCompleted = startPercent;

            log.InfoFormat("Found flow data for {0} node{1} in the database.", nodeIds.Count, (nodeIds.Count != 1 ? "s" : ""));

            foreach (int nodeId in nodeIds)
            {
                RaiseMigrationStatusChanged(percentCompleted, string.Format("Migrating data for Node Id {0}", nodeId));
                log.DebugFormat("Creating uncompressed data table for Node Id {0} (if it does not exist).", nodeId);
                ExecuteNonQuery(SQL.CreateDetailsTable(nodeId));

                log.DebugFormat("Removing existing uncompressed flow data from NTA 2.0 tables for Node Id {0}.", nodeId);
                // Deleting the target interval range first lets a rerun insert the same rows
                // without duplicating them.
                ExecuteNonQuery(SQL.DeleteExistingDetailFlows(nodeId));

                log.DebugFormat("Migrating uncompressed flow data for Node Id {0}.", nodeId);
                ExecuteNonQuery(SQL.MigrateDetailFlows(nodeId));

                // Must run after the node's rows are copied but while FlowStats still exists,
                // since it reads the node's earliest date.
                UpdateDetailState(nodeId);

                percentCompleted += step;
            }
        }

        private void MigrateSummaryFlows(int startPercent, int endPercent)
        {
            int range = endPercent - startPercent;
            // The range is 29 and the step 9, so levels 1, 2 and 3 report 61, 70 and 79.
            int step = range/3;
            int percentCompleted = startPercent;

            for (int summaryLevel = 1; summaryLevel <= 3; ++summaryLevel)
            {
                RaiseMigrationStatusChanged(percentCompleted, string.Format("Migrating data for compression level {0}.", summaryLevel));
                log.DebugFormat("Removing existing compressed flow data from NTA 2.0 tables for compression level {0}.", summaryLevel);
                ExecuteNonQuery(SQL.DeleteExistingSummaryFlows(summaryLevel));

                log.InfoFormat("Migrating compressed data for compression level {0}", summaryLevel);
                ExecuteNonQuery(SQL.MigrateSummaryFlows(summaryLevel));

                percentCompleted += step;
            }
        }

        private void UpdateDetailState(int nodeId)
        {
            log.InfoFormat("Updating compression information state for Node Id {0}", nodeId);

            // The most recently complete interval is where the most recently started interval - 1.  
            // No existing rows are at that interval, so single fake
            // the completion of that interval to force the collector to start up and return at most
            // 15 minutes worth of data.
            int defaultInterval = GetInterval(DateTime.Now.AddMinutes(-16));
            // When the node has a date, this replaces the default with the interval before that
            // date's interval. The default (now minus 16 minutes) is usually the interval just
            // before the current one, or two back during an interval's first minute.
            int interval = GetPreviousInterval(SQL.SmallestDateForNode(nodeId), defaultInterval);
            
            log.InfoFormat("Setting last interval processed for Node Id {0} to {1}.", nodeId, interval);
            ExecuteNonQuery(SQL.UpdateDetailState(nodeId, interval));
        }

        private void UpdateSummaryState(int startPercent)
        {
            RaiseMigrationStatusChanged(startPercent, "Updating compression summary information state.");

            // The most recently complete interval is where the most recently started interval - 1.  
            // No existing rows are at that interval, so single fake
            // the completion of that interval to force the collector to start up and return at most
            // 15 minutes worth of data.
            int defaultInterval = GetInterval(DateTime.Now) - 1;
            // This uses the earliest date across all nodes and levels, with the default being the
            // interval just before the current one.
            int interval = GetPreviousInterval(SQL.SmallestDate(), defaultInterval);

            log.InfoFormat("Setting last interval processed to {0}.", interval);
            ExecuteNonQuery(SQL.UpdateSummaryState(interval));
        }

        private void UpdateNetFlowSources(int startPercent)
        {
            RaiseMigrationStatusChanged(startPercent, "Loading NetFlow Sources");
            // The row count from the insert is the number of new interface ids.
            int rows = ExecuteNonQuery(SQL.UpdateNetFlowSources());
            log.InfoFormat("Added {0} row{1} to NetFlow sources.", rows, (rows != 1 ? "s" : ""));
        }

        private void RaiseMigrationStatusChanged(int percentCompleted, string status)
        {
            log.Info(status);

            // Handlers run on the calling thread, which under MainForm is the background worker.
            if (MigrationStatusChanged != null)
            {
                MigrationStatusChanged(this, new MigrationStatusChangedEventArgs(percentCompleted, status));
            }
        }
    }
}
