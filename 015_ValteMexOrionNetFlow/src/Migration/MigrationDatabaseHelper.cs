/*
 * Moves rows out of old NetFlow tables into new ones in portions, resumes from progress saved in
 * the database, and drops each source table once it is drained. StartMigration sums the remaining
 * rows, then copies one portion at a time through MigrationDAL for each table and persists the
 * running count after every portion. Along the way it shrinks the primary filegroup and the
 * transaction log at progress steps and writes a CSV of timings and filegroup space for each
 * table. It polls a WaitHandle before each portion, so a shutdown can stop the run between
 * portions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Netflow.DataBaseMaintenance;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.DAL;
using Environment = System.Environment;

namespace ValteMex.Orion.NetFlow.Migration
{
    internal class MigrationDatabaseHelper : IMigrationDatabaseHelper
    {
        #region fields

        /// <summary>
        /// Step, in percent of overall progress, that progress must exceed before another progress
        /// event is recorded through EventsDAL.
        /// </summary>
        private readonly int _progressPercentage;
        /// <summary>
        /// Passed to every MigrateNextDataPortion call as the portion size.
        /// </summary>
        private readonly int _packetSize;
        /// <summary>
        /// Set from StartMigration's argument and polled with a zero timeout before each portion.
        /// </summary>
        private WaitHandle _shutdownEvent;
        /// <summary>
        /// Overall-progress step between primary filegroup shrinks. The last shrink point is stored
        /// in the database, so it survives restarts.
        /// </summary>
        private readonly int _shrinkPercentageForFileGroup;
        /// <summary>
        /// Overall-progress step between log shrinks. The last log shrink point is kept only in a
        /// local variable, so it starts at zero on each run.
        /// </summary>
        private readonly int _shrinkPercentageForLog;
        /// <summary>
        /// Keyed by source table name. Each value holds four strings in fixed positions, handed
        /// unchanged to PrepareMigrationEnvironment, and the third is a MigrationType name. If
        /// GetTableList returns a table with no key here, the indexer throws KeyNotFoundException
        /// and the run ends through the catch block.
        /// </summary>
        private readonly IDictionary<string, IList<string>> _tablesMigrationConfig;

        #endregion

        #region CONSTRUCTOR

        public MigrationDatabaseHelper(int progressPercentage, int packetSize, int shrinkPercentageForFileGroup, int shrinkPercentageForLog)
        {
            _progressPercentage = progressPercentage;
            _shrinkPercentageForFileGroup = shrinkPercentageForFileGroup;
            _shrinkPercentageForLog = shrinkPercentageForLog;
            _packetSize = packetSize;
            _tablesMigrationConfig = new Dictionary<string, IList<string>>();
            _tablesMigrationConfig.Add("NTA30_FlowCorrelation", new List<string>() { "NetflowEndPoints", "FlowCorrelationPostDNS", MigrationType.ByUniqueKey.ToString(), "IPAddressSort"});
            _tablesMigrationConfig.Add("NTA30_NetFlowAddressToResolve", new List<string>() { "NetFlowAddressToResolve", "", MigrationType.ByUniqueKey.ToString(), "IPAddress"});
            _tablesMigrationConfig.Add("NTA30_NetFlowSearchByAddress", new List<string>() { "NetFlowSearchByAddress", "", MigrationType.ByID.ToString(), "" });
            _tablesMigrationConfig.Add("NTA30_NetFlowSummary1", new List<string>() { "NetFlowSummary1", "", MigrationType.ByInterval.ToString(), "" });
            _tablesMigrationConfig.Add("NTA30_NetFlowSummary2", new List<string>() { "NetFlowSummary2", "", MigrationType.ByInterval.ToString(), "" });
            _tablesMigrationConfig.Add("NTA30_NetFlowSummary3", new List<string>() { "NetFlowSummary3", "", MigrationType.ByInterval.ToString(), "" });
        }

        #endregion

        #region public methods

        public event EventHandler<EventArgs> MigrationCompleted;

        /// <summary>
        /// The object parameter matches the ParameterizedThreadStart signature. The argument must
        /// be a WaitHandle; any other type throws InvalidCastException inside the try block and
        /// aborts the run.
        /// </summary>
        public void StartMigration(object shuttingDownEvent)
        {
            // A null handle throws straight to the caller, before any logging and before the
            // completion event.
            if (shuttingDownEvent == null)
            {
                throw new ArgumentNullException("shuttingDownEvent");
            }
            _log.Info("NTA 3.0 database migration started!");
            var retValue = true;
            string message;
            try
            {
                _shutdownEvent = (WaitHandle)shuttingDownEvent;
                //Get list of tables to migrate
                var tablesToMigrate = MigrationDAL.GetTableList();

                //Get count of Records
                var totalRecords = GetTotalRecords(tablesToMigrate);

                var shrinkProgressForFileGroup = 0;
                var shrinkProgressForLog = 0;
                // Restores the number of rows migrated by an earlier run. The out parameter
                // returns the filegroup shrink point saved by UpdateShrinkStatForFileGroup.
                var recordsProcessed = MigrationDAL.GetCurrentProgress(out shrinkProgressForFileGroup);

                // Table counts cover only the rows still to move, so adding the saved count gives
                // the full total. For example, 900 remaining and 100 done give 1000, so
                // progressDisplayed starts at 10.
                totalRecords += recordsProcessed;

                var progressDisplayed = totalRecords != 0 ? (int)((recordsProcessed * 100) / totalRecords) : 0;
                if (recordsProcessed > 0)
                {
                    _log.InfoFormat("Restored process progress: {0} records migrated, last displayed progress: {1}%, last shrink was on : {2}%", recordsProcessed, progressDisplayed, shrinkProgressForFileGroup);
                }
                _log.InfoFormat("Tables to process : {0}", tablesToMigrate.Count);

                // ReSharper disable once TooWideLocalVariableScope because this needs to be declared for each migration
                var tableProgressPercentage = totalRecords != 0 ? recordsProcessed * 100f / totalRecords : 0f;
                // tableProgressPercentage, set just above, measures progress across all tables,
                // not the current one, and is recomputed after each portion. Once retValue is
                // false, later tables skip both the migration and the drop steps.
                foreach (var table in tablesToMigrate)
                {
                    // Called for every table, before the retValue check. Its result names the
                    // filegroup used in the CSV output and is passed to each portion call.
                    var currentTableConfig = MigrationDAL.PrepareMigrationEnvironment(table.Key, _tablesMigrationConfig[table.Key]);
                    if (retValue)
                    {
                        _log.InfoFormat("Migration of {0} table started.", table.Key);
                        EventsDAL.InsertEvent(0, 0, "", CSS_EVENT_CLASS_TYPE, string.Format("Migration of {0} table started.", table.Key));
                        // reprocessedRecords counts down the rows left in this table. The second
                        // copy keeps the starting count as the base of the per-table percentage.
                        long reprocessedRecords = table.Value;
                        long reprocessedRecordsFileGroupInitialValue = table.Value;
                        // An empty source table is dropped at once and produces no CSV file.
                        if (reprocessedRecordsFileGroupInitialValue <= 0)
                        {
                            _log.InfoFormat("Nothing to process within the {0} table... Continue migration...", table.Key);
                            MigrationDAL.DropNetflowTable(table.Key, false);
                            continue;
                        }

                        // Writes one CSV per table beside the entry assembly. StreamWriter
                        // overwrites any existing file, so a resumed run keeps only the rows from
                        // the current attempt.
                        var csvTextLogPath = string.Format("{0}\\Migration_{1}.csv",
                            Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), table.Key);
                        using (var csvTextWriter = new StreamWriter(csvTextLogPath))
                        {
                            WriteCsvHeader(csvTextWriter, currentTableConfig);
                            while (reprocessedRecords > 0)
                            {
                                // A zero timeout makes this a non-blocking poll. Breaking here
                                // leaves retValue false, so the table is not dropped and its
                                // persisted count lets a later run resume.
                                if (_shutdownEvent.WaitOne(0, true))
                                {
                                    _log.InfoFormat("{0} table migration aborted...", table.Key);
                                    retValue = false;
                                    break;
                                }

                                // ReSharper disable once PossibleLossOfFraction
                                if (tableProgressPercentage > (shrinkProgressForFileGroup + _shrinkPercentageForFileGroup) &&
                                    ((100f - tableProgressPercentage) > _shrinkPercentageForFileGroup))
                                {
                                    // Reached when overall progress passes the last shrink point
                                    // plus the step and more than one step remains before 100%.
                                    // The point advances by the fixed step, not to the actual
                                    // progress. For example, with step 10, point 20 and progress
                                    // 31.5, the filegroup is shrunk and 30 is stored.
                                    ShrinkPrimaryFileGroup();
                                    MigrationDAL.UpdateShrinkStatForFileGroup(shrinkProgressForFileGroup + _shrinkPercentageForFileGroup);
                                    shrinkProgressForFileGroup += _shrinkPercentageForFileGroup;
                                }
                                // ReSharper disable once PossibleLossOfFraction
                                if ((tableProgressPercentage > (shrinkProgressForLog + _shrinkPercentageForLog)) &&
                                    ((100f - tableProgressPercentage) > _shrinkPercentageForLog))
                                {
                                    // Same rule as for the filegroup, but here the point jumps to
                                    // the truncated current progress. For example, with step 10,
                                    // point 0 and progress 12.7, the log is shrunk and the point
                                    // becomes 12.
                                    ShrinkLog();
                                    shrinkProgressForLog = (int)(tableProgressPercentage);
                                }

                                var stopWatch = new Stopwatch();
                                stopWatch.Start();
                                // Returns the number of rows copied. A result of -1 ends the run
                                // through the catch block, and 0 means the source table is
                                // drained.
                                var rowsProcessed = MigrationDAL.MigrateNextDataPortion(table.Key, _packetSize, currentTableConfig);

                                if (rowsProcessed == -1)
                                {
                                    throw new Exception("Unable to continue with migration because call to swsp_NetFlowMigrationPortionInsert failed.");
                                }
                                recordsProcessed += rowsProcessed;

                                // The running total is persisted after every portion, which is
                                // what lets a later StartMigration resume from GetCurrentProgress.
                                MigrationDAL.UpdateStat(recordsProcessed);
                                // A zero result ends the loop even when the starting count
                                // predicted more rows. A portion larger than the remainder drives
                                // the counter below zero, which also ends the loop.
                                if (rowsProcessed == 0)
                                {
                                    reprocessedRecords = 0;
                                }
                                else
                                {
                                    reprocessedRecords -= rowsProcessed;
                                }
                                // ReSharper disable once PossibleLossOfFraction
                                tableProgressPercentage = recordsProcessed * 100f / totalRecords;
                                stopWatch.Stop();
                                // The per-table percentage is 100 minus the share still remaining.
                                // For example, with 400 rows at the start and 100 left, it is 75%.
                                var progressMessage = string.Format("Progress within the {0} table : {1:0.00}% of data migrated. Overall progress {2:0.00}%. RowsProcessed = {3}. Duration = {4} seconds.",
                                                                    table.Key,
                                                                    100f - reprocessedRecords * 100f / reprocessedRecordsFileGroupInitialValue,
                                                                    tableProgressPercentage,
                                                                    rowsProcessed,
                                                                    stopWatch.Elapsed.TotalSeconds
                                                                    );
                                _log.Info(progressMessage);

                                // The CSV row repeats these figures and adds the filegroup sizes
                                // queried from the database.
                                WriteCsvRow(csvTextWriter, currentTableConfig, 100f - reprocessedRecords * 100f / reprocessedRecordsFileGroupInitialValue, tableProgressPercentage, rowsProcessed, stopWatch.Elapsed.TotalSeconds);
                                message = string.Format("The database upgrades required for Orion NetFlow Traffic Analyzer v3.1 on {0} are currently {1:00}% complete.", Environment.MachineName.Trim(), tableProgressPercentage);
                                // A progress event is recorded only when progress exceeds the last
                                // reported value by more than the step. For example, with step 5,
                                // last value 10 and progress 15.3, an event is recorded and 15 is
                                // stored.
                                if (progressDisplayed + _progressPercentage < tableProgressPercentage)
                                {
                                    progressDisplayed = (int)tableProgressPercentage;
                                    EventsDAL.InsertEvent(0, 0, "", CSS_EVENT_CLASS_TYPE, message);
                                }
                            }
                            //Close file stream
                            csvTextWriter.Close();
                        }
                    }

                    if (retValue)
                    {
                        // Reached only when this table's loop was not aborted. The source table is
                        // dropped and the log is shrunk after each finished table.
                        MigrationDAL.DropNetflowTable(table.Key, false);
                        message = string.Format("{0} table migration finished.", table.Key);
                        EventsDAL.InsertEvent(0, 0, "", CSS_EVENT_CLASS_TYPE, message);
                        _log.InfoFormat(message, table.Key);
                        ShrinkLog();
                    }
                }

                if (retValue)
                {
                    // Runs only when no table was aborted. Both files are shrunk once more after
                    // the drop.
                    MigrationDAL.DropNetflowTable("NetFlowMigrationOverallProgress", true);
                    ShrinkPrimaryFileGroup();
                    ShrinkLog();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a -1 portion result or a missing config key, marks the
                // run as failed. Subscribers still receive MigrationCompleted here.
                retValue = false;
                _log.ErrorFormat("Error occured during postponed migration. Exception message : {0}", ex.Message);
                RaiseMigrationCompleted(new EventArgs());
            }
            finally
            {
                // On success MigrationCompleted fires here. A shutdown abort sets retValue false
                // without an exception, so in that case no completion event fires at all.
                if (retValue)
                {
                    message = "NTA 3.0 database migration completed!";
                    RaiseMigrationCompleted(new EventArgs());
                    EventsDAL.InsertEvent(0, 0, "", CSS_EVENT_CLASS_TYPE, message);
                }
                else
                {
                    message = "Postponed migration has aborted!";
                }
                _log.InfoFormat(message);
            }
        }

        /// <summary>
        /// Two column names come from the first config entry's filegroup, so the list needs at
        /// least one entry. The column order matches WriteCsvRow.
        /// </summary>
        private void WriteCsvHeader(StreamWriter textWriter, IList<NewTableMigrationConfig> currentTableConfig)
        {
            textWriter.WriteLine("RowsProcessed,"+currentTableConfig[0].FileGroupName+"_TotalMB,"+currentTableConfig[0].FileGroupName+"_UsedMB,TableProgressPercentage,OverallProgressPercentage,DurationSeconds");
        }

        /// <summary>
        /// Queries the first entry's filegroup and reads only the first result row, taking columns
        /// 1 and 2. If no row comes back, both sizes are written as 0.
        /// </summary>
        private void WriteCsvRow(StreamWriter textWriter, IList<NewTableMigrationConfig> currentTableConfig, float tableProgressPercentage, float overallProgressPercentage, int rowsProcessed, double durationSeconds)
        {
            decimal fileGroupTotal = 0.0M;
            decimal fileGroupUsed = 0.0M;
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_NetFlowGetFileGroupSpaceUsed @FileGroupID"))
            {
                cmd.Parameters.AddWithValue("@FileGroupID", currentTableConfig[0].FileGroupID);
                using (IDataReader rdr = SqlHelper.ExecuteReader(cmd))
                {
                    while (rdr.Read())
                    {
                        fileGroupTotal = rdr.GetDecimal(1);
                        fileGroupUsed = rdr.GetDecimal(2);
                        break;
                    }
                }
            }


            var message = string.Format("{0},{1:0.00},{2:0.00},{3:0.00},{4:0.00},{5:0.00}",
                                rowsProcessed,
                                fileGroupTotal,
                                fileGroupUsed,
                                tableProgressPercentage,
                                overallProgressPercentage,
                                durationSeconds
                                );
            textWriter.WriteLine(message);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Logs the time taken. The logical file name is fetched from MigrationDAL on each call.
        /// </summary>
        private static void ShrinkPrimaryFileGroup()
        {
            _log.Info("Shrinking primary filegroup ...");
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            NetflowDataBaseMaintenance.ShrinkDatabaseFile(MigrationDAL.GetPrimaryGroupLogicName());
            stopWatch.Stop();
            _log.Info(string.Format("Shrinking primary filegroup completed in {0} seconds!", stopWatch.Elapsed.TotalSeconds));
        }

        private static void ShrinkLog()
        {
            _log.Info("Shrinking transaction log files ...");
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            NetflowDataBaseMaintenance.ShrinkDatabaseFile(MigrationDAL.GetLogFileLogicName());
            stopWatch.Stop();
            _log.Info(string.Format("Shrinking transaction log files completed in {0} seconds!", stopWatch.Elapsed.TotalSeconds)); 
        }

        /// <summary>
        /// Sums the remaining-row counts of all tables, and a null dictionary yields 0.
        /// </summary>
        private static long GetTotalRecords(IDictionary<string, long> list)
        {
            long result = 0;
            if (list == null)
                return 0;
            foreach (var value in list.Values)
            {
                result += value;
            }
            return result;
        }

        /// <summary>
        /// Handlers run synchronously on the thread that called StartMigration.
        /// </summary>
        private void RaiseMigrationCompleted(EventArgs e)
        {
            if (MigrationCompleted != null)
            {
                MigrationCompleted(this, e);
            }
        }

        #endregion

        #region Loging
        private static readonly Log _log = new Log();
        /// <summary>
        /// Event type passed to every EventsDAL.InsertEvent call in this class.
        /// </summary>
        private readonly int CSS_EVENT_CLASS_TYPE = 304;
        #endregion
    }
}
