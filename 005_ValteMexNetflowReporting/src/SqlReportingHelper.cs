using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Configuration;

using ValteMex.Netflow.Common.Exceptions;
using ValteMex.Netflow.Common.Logging;
using ValteMex.Netflow.Common.Utility;
using ValteMex.Logging;
using ValteMex.Orion.Common;

using System.Data.SqlClient;

namespace ValteMex.Netflow.Reporting
{
    internal class SqlReportingHelperQueryPlans
    {
    }

    static class SqlReportingHelper
    {
        private static Log log;
        private static Log sqlLog;
        static SqlReportingHelper()
        {
            Log.Configure(Assembly.GetExecutingAssembly().Location + ".config");
            log = new Log();
            sqlLog = new Log(typeof(SqlReportingHelperQueryPlans));
        }

        // extremely important for performance tuning
        private static int? msSqlCommandTimeout;
        /// <summary>
        /// Read from the config file once and then reused. When the setting is absent the timeout
        /// defaults to 3600 seconds, and a value that is not a number throws on first access.
        /// </summary>
        private static int MsSqlCommandTimeout
        {
            get
            {
                if (!msSqlCommandTimeout.HasValue)
                {
                    Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
                    if (config != null)
                    {
                        KeyValueConfigurationElement setting = config.AppSettings.Settings["MsSqlCommandTimeout"];
                        if (setting != null)
                        {
                            msSqlCommandTimeout = Convert.ToInt32(setting.Value);
                        }
                    }
                    if (!msSqlCommandTimeout.HasValue)
                    {
                        msSqlCommandTimeout = 3600;
                    }
                    log.Debug("MS SQL Command timeout: " + msSqlCommandTimeout.ToString());
                }
                return msSqlCommandTimeout.Value;
            }
        }

        private static bool? logSqlQueryPlans;
        private static bool LogSqlQueryPlans
        {
            get
            {
                if (!logSqlQueryPlans.HasValue)
                {
                    Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
                    if (config != null)
                    {
                        KeyValueConfigurationElement setting = config.AppSettings.Settings["LogSqlQueryPlans"];
                        if (setting != null)
                        {
                            logSqlQueryPlans = Convert.ToBoolean(setting.Value);
                        }
                    }
                    if (!logSqlQueryPlans.HasValue)
                    {
                        logSqlQueryPlans = false;
                    }
                    log.Debug("LOG Query plans: " + logSqlQueryPlans.ToString());
                }
                return logSqlQueryPlans.Value;
            }
        }

        public static IEnumerable<IDataRecord> GetData(string sqlQuery, IDictionary<string, object> parameters = null)
        {
            // make sure that all the returned data is correctly buffered (stuff NEW-LINE and NOCOUNT into sql query)
            // "NOCOUNT" - turn the writing of the counts to client, you don't want those numbers being stuffed into recordset stuff
            // "NEW-LINE" - turn the whole "execute" stuff into a new line in the SQL batch, otherwise you would break IF statements
            //              and other stuff that require to be in the beginning of the batch.

            List<string> queryPlans = new List<string>();
            // The line break keeps statements that must open a batch from being joined to the SET
            // statement.
            sqlQuery = @"SET NOCOUNT ON;" + Environment.NewLine + sqlQuery;
            // followin code decorates sqlcode and instructs SQL Server to include query plan of all batches processed by the query
            // whle there can be multiple grids inside one batch, query plan gets returned only once for the batch
            if (LogSqlQueryPlans)
            {
                sqlQuery =
                "SET STATISTICS XML ON -- GET QUERY PLAN for this batch\r\n\r\n" +
                sqlQuery;
            }

            sqlLog.Debug("SQL QUERY:" + Environment.NewLine + sqlQuery);

            // opening new connection this way, it makes query creation much more complicated
            // but it creates a "session" which can be debuged in "Activity monitor" in SSMS
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            using (SqlCommand cmd = new SqlCommand())
            {
                DateTime startTime = DateTime.Now;

                cmd.Connection = conn;
                cmd.CommandText = sqlQuery;
                cmd.CommandTimeout = MsSqlCommandTimeout;
                foreach (KeyValuePair<string, object> parameter in parameters ?? new Dictionary<string, object>())
                    cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
                SqlDataReader reader = null;
                try
                {
                    reader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (reader != null)
                    {
                        reader.Dispose();
                    }
                    string message = string.Format("Error while executing SQL: {0}\nSQL Query:\n{1} ", ex.Message, sqlQuery);
                    log.Error(message);
                    throw new InvalidOperationException(message);
                }
                // start main loop that returns sqlDataReader for each result set, inside query, then loops through each record of that
                // GROUP BY CAN CAUSE MANY-MANY RESULTSETS
                do
                {
                    // get the query plan for the query, if required
                    if (LogSqlQueryPlans && reader.FieldCount == 1 && reader.GetName(0).Contains("XML Showplan"))
                    {
                        reader.Read();
                        queryPlans.Add(reader.GetString(0));
                        continue;
                    }

                    // iterate the resulting row set
                    while (reader.Read())
                    {
                        // The same reader is yielded for every row, so callers must copy the
                        // values before they move to the next row.
                        yield return reader;
                    }
                } while (reader.NextResult());


                // log the overall runtime
                log.Debug("SQL Execution time: " + (DateTime.Now - startTime).ToString());
                sqlLog.Debug("SQL Execution time: " + (DateTime.Now - startTime).ToString());

                // print out the plans from the batch if required
                if (LogSqlQueryPlans)
                {
                    try
                    {
                        // write it out that end-user can select/copy/paste it and open with shopwplan.exe
                        // note that it can end up with multiple sets of query plans, but they are bundled inside one XML
                        string queryPlan = MergeQueryPlans(queryPlans);

                        sqlLog.Debug("QUERY PLAN: " + Environment.NewLine + queryPlan);
                    }
                    catch (Exception ex)
                    {
                        sqlLog.Error("Error while obtaining query plan: " + ex.Message);
                    }
                }

                // Since NetflowReporting uses single connection to read data from database, it is critical to dispose
                // reader after query execution 

                reader.Dispose();
            }
        }

        /// <summary>
        /// Joins several showplan documents by keeping the header of the first and the
        /// BatchSequence contents of all of them; every plan must contain a BatchSequence element,
        /// and if there is exactly one it is returned as it is.
        /// </summary>
        private static string MergeQueryPlans(List<string> queryPlans)
        {
            if (queryPlans.Count == 1)
            {
                return queryPlans[0];
            }
            
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < queryPlans.Count; i++)
            {
                string queryPlan = queryPlans[i];
                if (i == 0)
                {
                    sb.Append(queryPlan.Substring(0, queryPlan.IndexOf("<BatchSequence>") + "<BatchSequence>".Length));
                }
                int batchSequenceStartIndex = queryPlan.IndexOf("<BatchSequence>") + "<BatchSequence>".Length;
                int batchSequenceLength = queryPlan.IndexOf("</BatchSequence>") - batchSequenceStartIndex;
                sb.AppendLine(queryPlan.Substring(batchSequenceStartIndex, batchSequenceLength));
            }
            sb.AppendLine(@"</BatchSequence></ShowPlanXML>");
            return sb.ToString();
        }
    }
}
