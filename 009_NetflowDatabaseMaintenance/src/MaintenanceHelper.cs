/*
 * Runs a list of named maintenance steps, reports each step to a progress display and honours a
 * stop request between steps. Each dictionary entry names a private method of this class and
 * carries its argument array. PerformMaintenance finds the method by reflection, prints its
 * CustomMethod message, invokes it and marks the line Done, Failed or Canceled!. The steps stop
 * the NetFlow service, shrink database files, delete expired flows and defragment indexes. The
 * service is always offered a restart at the end, which takes effect only if StopService actually
 * stopped it. The two events let another thread ask for a stop and learn that the stop was seen.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using NetflowDatabaseMaintenance.Scenes;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Netflow.DataBaseMaintenance;

namespace NetflowDatabaseMaintenance
{
    public class MaintenanceHelper
    {
        private readonly IOutputProgressInterface _output;
        /// <summary>
        /// Keys are method names and values are the argument arrays passed to Invoke, so the values
        /// must suit each method's parameters. Entries run in the order the dictionary enumerates
        /// them.
        /// </summary>
        private readonly IDictionary<string, object[]> _operationList;
        private readonly IButtonsInterface _buttons;
        private IHeaderInterface _header;
        /// <summary>
        /// Shared by StopService and StartService so the start step knows whether the stop step
        /// changed the service.
        /// </summary>
        private readonly NetFlowServiceController sc = new NetFlowServiceController();
        private int _progressTick;
        private static readonly Log _log = new Log();
        private readonly System.Threading.ManualResetEvent _eventStop;
        private readonly System.Threading.ManualResetEvent _eventStopped;
        private bool _canceled = false;

        public MaintenanceHelper(IOutputProgressInterface output, IDictionary<string, object[]> operationList, IButtonsInterface buttons, IHeaderInterface header, System.Threading.ManualResetEvent eventStopThread, System.Threading.ManualResetEvent eventThreadStopped)
        {
            _output = output;
            _operationList = operationList;
            _buttons = buttons;
            _header = header;
            _eventStop = eventStopThread;
            _eventStopped = eventThreadStopped;
        }

        public void PerformMaintenance()
        {
            // Each step moves the bar by an equal integer share: with 3 steps the tick is 33, so
            // the bar ends at 99. An empty list throws DivideByZeroException here, before the
            // buttons are disabled.
            _progressTick = (100/_operationList.Count);
            _output.InitializeProgress("Database Maintenance started...");
            _canceled = false;
            _buttons.DisableButtons();
            try
            {
                var t = GetType();
                foreach (var op in _operationList)
                {
                    var result = "Done";
                    // A zero timeout only polls the stop event. Once the event is set, this step
                    // and every later one is shown as Canceled! without being run, and the stopped
                    // event is signalled.
                    if (_eventStop.WaitOne(0,true))
                    {
                        result = "Canceled!";
                        _canceled = true;
                        _eventStopped.Set();
                        _log.Debug("Maintenance operations normally canceled!");
                    }
                    var m = t.GetMethod(op.Key, BindingFlags.NonPublic | BindingFlags.Instance);
                    bool progressHideThisLine = false;
                    if (null != m)
                    {
                        try
                        {
                            // Methods without CustomMethod get no progress line of their own, so
                            // their result text is replaced by an empty string below.
                            var customAttrs = m.GetCustomAttributes(typeof(CustomMethodAttribute), false);
                            if (null == customAttrs || 0 == customAttrs.Length)
                            {
                                progressHideThisLine = true;
                            }
                            else
                            {
                                foreach (var a in customAttrs)
                                {
                                    _output.AppendProgress(((CustomMethodAttribute)a).MethodProgressMessage);
                                }
                            }
                            if (!_canceled)
                            {
                                // An exception from the step arrives wrapped by reflection; it is
                                // logged, the step is marked Failed, and the loop continues with
                                // the next step.
                                m.Invoke(this, op.Value);
                            }
                        }
                        catch (Exception exc)
                        {
                            _log.DebugFormat("Error occured on method invoking. Exception info:{0}{1}. InnerException: {2}",
                                Environment.NewLine, exc.Message, exc.InnerException);
                            result = "Failed";
                        }
                        finally
                        {
                            // Adds one tick for every found step, whether it succeeded, failed or
                            // was skipped. Names with no matching method add nothing, so the bar
                            // then stops short.
                            _output.UpdateProgress(_progressTick, progressHideThisLine ? "" : result);
                        }
                    }
                    else
                    {
                        _log.DebugFormat("Method {0} havn't found", op.Key);
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                _log.Debug("Maintenance operations abnormally aborted");
            }
            catch (Exception exc)
            {
                _log.DebugFormat("Maintenance operations failed. Exception message: {0}", exc.Message);
            }
            finally
            {
                // Runs even after a failure or a thread abort, so a service stopped earlier is
                // brought back and the buttons become usable again.
                StartService();
                _buttons.EnableButtons();
            }
            _output.AppendProgress("The NetFlow Database Maintenance Wizard has successfully completed");
            _log.Debug("Maintenance operations Performed");
        }

        [CustomMethod("Stopping service...")]
        private void StopService()
        {
            sc.ServiceStop();
        }

        [CustomMethod("Starting service...")]
        private void StartService()
        {
            sc.ServiceStart();
        }

        /// <summary>
        /// Quick shrinks only files whose logical name contains _log. Full appends the remaining
        /// files with UNION ALL, so the log files come first. The PATINDEX pattern puts the
        /// underscore in brackets so it matches a literal underscore rather than any single
        /// character.
        /// </summary>
        [CustomMethod("Compressing database ...")]
        private void ShrinkDatabase(ShrinkLevel shrinkLevel)
        {
            StringBuilder cmdText = new StringBuilder();
            if (shrinkLevel == ShrinkLevel.Quick || shrinkLevel == ShrinkLevel.Full)
            {
                cmdText.Append(
                    @"
SELECT rtrim(ltrim(name)) AS Name, rtrim(ltrim(filename)) as Filename
 FROM sysfiles
 WHERE PATINDEX('%[_]log%',name)>0");
            }
            if (shrinkLevel == ShrinkLevel.Full)
            {
                cmdText.Append(
                    @"
UNION ALL
SELECT rtrim(ltrim(name)) AS Name, rtrim(ltrim(filename)) as Filename
 FROM sysfiles
 WHERE PATINDEX('%[_]log%',name)=0");
            }
            using (SqlCommand cmd = SqlHelper.GetTextCommand(cmdText.ToString()))
            using (SqlDataReader reader = (SqlDataReader)SqlHelper.ExecuteReader(cmd))
            {
                if (!reader.HasRows)
                    return;
                while (reader.Read())
                {
                    string filegroup = DatabaseFunctions.GetString(reader, "Name").Trim();
                    _output.UpdateProgress(0, string.Format("Compressing {0} filegroup", filegroup));
                    // The stop event is checked before each file, so a stop request skips the
                    // remaining files but still reads through the result set.
                    if(!_eventStop.WaitOne(0, true))
                        NetflowDataBaseMaintenance.ShrinkDatabaseFile(filegroup);
                    else
                    {
                        _log.InfoFormat("Canceled operation on filegroup {0}", filegroup);
                    }
                }
            }
        }

        [CustomMethod("Removing expired flows ... ")]
        private void FlowsCleanUp(int recordsToProcess, int minutesBeforeBailout)
        {
            NetflowDataBaseMaintenance.DeleteExpired(recordsToProcess, minutesBeforeBailout);
        }

        [CustomMethod("Re-indexing NetFlow data tables...")]
        private void IndexDefrag(float defragValue)
        {
            string cmdText = @"EXEC dbo.swsp_NetFlowTableListIndexDefragmentation @maxfrag";
            using(var cmd = SqlHelper.GetTextCommand(cmdText))
            {
                cmd.Parameters.Add("@maxfrag", System.Data.SqlDbType.Float).Value = defragValue;
                _output.UpdateProgress(0, "Getting objects list");
                using (SqlDataReader reader = (SqlDataReader)SqlHelper.ExecuteReader(cmd))
                {
                    if (!reader.HasRows)
                        return;
                    while (reader.Read())
                    {
                        string tableName = DatabaseFunctions.GetString(reader, "ObjectName").Trim();
                        string indexName = DatabaseFunctions.GetString(reader, "IndexName").Trim();
                        _output.UpdateProgress(0, string.Format("on progress table:{0}, index {1}", tableName, indexName));
                        if (!_eventStop.WaitOne(0, true))
                            NetflowDataBaseMaintenance.DefragTableIndexes(DatabaseFunctions.GetInt32(reader, "ObjectId"), DatabaseFunctions.GetInt32(reader, "IndexId"));
                        else
                        {
                            _log.InfoFormat("Canceled operation on table {0}, index {1}", tableName, indexName);
                        }
                    }
                }
            }
        }

    }
}
