/*
 * Writes flow endpoint and DNS host data to SQL Server, either one row at a time through stored
 * procedures or in bulk through SqlBulkCopy. The two bulk update paths open one connection, create
 * a session temp table on it, bulk copy the rows into it, and then run set-based statements joined
 * on IPAddressSort before dropping the table. Every step in those paths must use that same
 * connection, because a #temp table exists only in the session that created it. The direct bulk
 * insert is timed, and a warning is logged when it runs longer than
 * SqlHelper.LongRunningQueryTime.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.PropertyAccessors;
using ValteMex.Netflow.Common;
using ValteMex.Logging;
using System.Data;

namespace ValteMex.Orion.NetFlow
{
    internal class FlowCorrelationDAL : IFlowCorrelationDAL
    {
        private static readonly Log _log = new Log();

        #region Public methods

        /// <summary>
        /// Bulk copies the reader's rows straight into NetflowEndPoints; SqlBulkCopy skips the
        /// table's insert triggers unless FireTriggers is passed, so fireTrigger decides whether
        /// they run.
        /// </summary>
        public void InsertActiveEndpoints(IDataReader reader, bool fireTrigger)
        {
            SqlHelperExtensions.ExecuteBulkCopy("NetflowEndPoints", reader, fireTrigger ? SqlBulkCopyOptions.FireTriggers : SqlBulkCopyOptions.Default);
        }

        /// <summary>
        /// Stamps LatestFlowReference with the server's current time for each endpoint whose
        /// IPAddressSort is in the reader; values with no matching endpoint are ignored, and no
        /// rows are inserted.
        /// </summary>
        public void UpdateActiveEndpoints(IDataReader reader)
        {
            const string sql = @"CREATE TABLE #tmpUpdateActiveEndpoints( [IPAddressSort] [bigint] NOT NULL)";

            // This connection is opened once and reused for the create, the copy and the update,
            // since the temp table disappears when its session ends.
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand command = new SqlCommand(sql))
                {
                    SqlHelper.ExecuteNonQuery(command, connection, null);
                }
                // bulk copy
                using (var bulk = new SqlBulkCopy(connection, SqlBulkCopyOptions.TableLock, null))
                {
                    // No column mappings are set, so columns map by ordinal: the reader's first
                    // column must hold the IPAddressSort value.
                    bulk.DestinationTableName = "#tmpUpdateActiveEndpoints";
                    // A timeout of zero means no limit, so large endpoint batches are not cut off
                    // part way.
                    bulk.BulkCopyTimeout = 0;
                    bulk.WriteToServer(reader);
                }
                //update main table
                const string sql2 = @"
UPDATE NetFlowEndpoints
    SET LatestFlowReference = getdate()
    FROM #tmpUpdateActiveEndpoints 
    WHERE #tmpUpdateActiveEndpoints.IPAddressSort = NetFlowEndpoints.IPAddressSort;

DROP TABLE #tmpUpdateActiveEndpoints";
                using (SqlCommand command = new SqlCommand(sql2))
                {
                    // Zero disables the command timeout for the joined update as well.
                    command.CommandTimeout = 0;
                    SqlHelper.ExecuteNonQuery(command, connection, null);
                }
            }
        }

        /// <summary>
        /// Updates one host's DNS row through a stored procedure; the varchar sizes of 200 and 220
        /// match the temp table columns used by UpdateHosts. The debug message is only formatted
        /// when debug logging is on.
        /// </summary>
        public void UpdateHost(DNSObject dnsObject)
        {
            using (var cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_FlowCorrelationUpd"))
            {
                cmd.Parameters.Add("@IPAddressSort", SqlDbType.BigInt).Value = dnsObject.IPAddressSort;
                cmd.Parameters.Add("@Hostname", SqlDbType.VarChar, 200).Value = dnsObject.Hostname;
                cmd.Parameters.Add("@CacheExpiration", SqlDbType.DateTime).Value = dnsObject.CacheExpiration;
                cmd.Parameters.Add("@CacheDelete", SqlDbType.DateTime).Value = dnsObject.CacheDelete;
                cmd.Parameters.Add("@Domain", SqlDbType.VarChar, 200).Value = dnsObject.Domain;
                cmd.Parameters.Add("@FullHostname", SqlDbType.VarChar, 220).Value = dnsObject.FullHostname;

                SqlHelper.ExecuteNonQuery(cmd);
                if (_log.IsDebugEnabled)
                    _log.DebugFormat("UpdateFlowCorrelation UPDATED IPAddress={0} Hostname={1} Domain={2}[Code]Country=[{3}]{4} FullHostname={5}Expiration={6} Delete={7}",
                        dnsObject.IPAddress, dnsObject.Hostname, dnsObject.Domain, 
                        dnsObject.CountryCode, dnsObject.Country, dnsObject.FullHostname,
                    dnsObject.CacheExpiration, dnsObject.CacheDelete);
            }
        }

        /// <summary>
        /// Takes the same six parameters as UpdateHost but calls the insert procedure, so a new
        /// DNSObject field has to be added to both parameter lists.
        /// </summary>
        public void InsertHost(DNSObject dnsObject)
        {
            using (var cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_FlowCorrelationPostInsert"))
            {
                cmd.Parameters.Add("@IPAddressSort", SqlDbType.BigInt).Value = dnsObject.IPAddressSort;
                cmd.Parameters.Add("@Hostname", SqlDbType.VarChar, 200).Value = dnsObject.Hostname;
                cmd.Parameters.Add("@CacheExpiration", SqlDbType.DateTime).Value = dnsObject.CacheExpiration;
                cmd.Parameters.Add("@CacheDelete", SqlDbType.DateTime).Value = dnsObject.CacheDelete;
                cmd.Parameters.Add("@Domain", SqlDbType.VarChar, 200).Value = dnsObject.Domain;
                cmd.Parameters.Add("@FullHostname", SqlDbType.VarChar, 220).Value = dnsObject.FullHostname;

                SqlHelper.ExecuteNonQuery(cmd);
                if (_log.IsDebugEnabled)
                    _log.DebugFormat("FlowCorrelationPost INSERTED IPAddress={0} Hostname={1} Domain={2}[Code]Country=[{3}]{4} FullHostname={5}Expiration={6} Delete={7}",
                        dnsObject.IPAddress, dnsObject.Hostname, dnsObject.Domain,
                        dnsObject.CountryCode, dnsObject.Country, dnsObject.FullHostname,
                        dnsObject.CacheExpiration, dnsObject.CacheDelete);
            }
        }

        /// <summary>
        /// Upserts a batch of hosts: an empty list returns before any connection is opened. Because
        /// the unique index uses IGNORE_DUP_KEY, two objects with the same IPAddressSort leave only
        /// one temp row instead of failing the copy. Existing rows are updated first, and the
        /// INSERT then adds only the addresses that are still missing.
        /// </summary>
        public void UpdateHosts(IList<DNSObject> dnsObjects)
        {
            if (dnsObjects.Count == 0) return;

            const string sql = @"CREATE TABLE #tmpHostsToUpdate(
	                [IPAddressSort] [bigint] NOT NULL ,
	                [Hostname] [varchar] (200) NULL ,
	                [CacheExpiration] [datetime] NULL ,
  	                [CacheDelete] [datetime] NULL,
	                [FullHostname] [varchar] (220) NULL ,
	                [Domain] [varchar] (200) NULL
                )

                CREATE UNIQUE CLUSTERED INDEX [PK_#tmpHostsToUpdate] ON [#tmpHostsToUpdate] ([IPAddressSort] ASC) 
                WITH IGNORE_DUP_KEY, FILLFACTOR=50";

            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand(sql, connection))
                {
                    cmd.ExecuteNonQuery();
                }

                // bulk copy
                using (var dataReader = new EnumerableDataReader<DNSObject>(DNSObjectPropertyAccessor.Default, dnsObjects))
                    using (var bulk = new SqlBulkCopy(connection))
                    {
                        // Without mappings the reader's fields map by ordinal, so
                        // DNSObjectPropertyAccessor.Default must yield IPAddressSort, Hostname,
                        // CacheExpiration, CacheDelete, FullHostname and Domain in the temp
                        // table's column order.
                        bulk.DestinationTableName = "#tmpHostsToUpdate";
                        bulk.BulkCopyTimeout = 0;
                        bulk.WriteToServer(dataReader);
                    }

                const string sql2 = @"
UPDATE FlowCorrelationPostDNS
	SET  Hostname = #tmpHostsToUpdate.Hostname, 
		CacheExpiration = #tmpHostsToUpdate.CacheExpiration, 
		CacheDelete = #tmpHostsToUpdate.CacheDelete, 
		Domain = #tmpHostsToUpdate.Domain, 
		FullHostname = #tmpHostsToUpdate.FullHostname
	FROM #tmpHostsToUpdate
	WHERE FlowCorrelationPostDNS.IPAddressSort = #tmpHostsToUpdate.IPAddressSort

INSERT FlowCorrelationPostDNS(IPAddressSort, Hostname, CacheExpiration, CacheDelete, FullHostname, Domain)
    SELECT IPAddressSort, Hostname, CacheExpiration, CacheDelete, FullHostname, Domain
    FROM #tmpHostsToUpdate 
    WHERE NOT EXISTS (SELECT 1 FROM FlowCorrelationPostDNS t1 where t1.IPAddressSort = #tmpHostsToUpdate.IPAddressSort)

DROP TABLE #tmpHostsToUpdate";

                using (SqlCommand cmd = new SqlCommand(sql2))
                {
                    // Runs on the same connection as the copy, so it can still see
                    // #tmpHostsToUpdate.
                    SqlHelper.ExecuteNonQuery(cmd, connection, null);
                    // The count logged is the size of the list, not the number of rows affected; a
                    // duplicate address dropped by the index is still counted.
                    _log.InfoFormat("Updated {0} records in the FlowCorrelationPostDNS table", dnsObjects.Count);
                }
            } 
        }

        /// <summary>
        /// Appends the hosts directly to FlowCorrelationPostDNS with no check for rows already
        /// there, unlike UpdateHosts. An empty list returns before a connection is opened.
        /// </summary>
        public void InsertHosts(IList<DNSObject> dnsObjects)
        {
            if (dnsObjects.Count == 0) return;

            using (var dataReader = new EnumerableDataReader<DNSObject>(DNSObjectPropertyAccessor.Default, dnsObjects))
            {
                using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
                {
                    using (SqlBulkCopy bulk = new SqlBulkCopy(connection))
                    {
                        InitializePostDnsBulkCopy(bulk);
                        string message = String.Format("SQL: Bulk loading {0} with {1} rows.", bulk.DestinationTableName, dnsObjects.Count);
                        if (_log.IsDebugEnabled)
                        {
                            _log.Debug(message);
                        }
                        // Only the WriteToServer call falls inside this timing window.
                        DateTime startTime = DateTime.Now;
                        bulk.WriteToServer(dataReader);
                        LogLongRunningQuery(startTime, message);
                    }
                }
            } 
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Maps columns by name, so only the reader's field names matter and not their order; a
        /// timeout of zero lets long loads finish.
        /// </summary>
        private static void InitializePostDnsBulkCopy(SqlBulkCopy bulkCopy)
        {
            bulkCopy.DestinationTableName = "FlowCorrelationPostDNS";
            bulkCopy.BulkCopyTimeout = 0;
            bulkCopy.ColumnMappings.Add("IPAddressSort", "IPAddressSort");
            bulkCopy.ColumnMappings.Add("Hostname", "Hostname");
            bulkCopy.ColumnMappings.Add("CacheExpiration", "CacheExpiration");
            bulkCopy.ColumnMappings.Add("CacheDelete", "CacheDelete");
            bulkCopy.ColumnMappings.Add("FullHostname", "FullHostname");
            bulkCopy.ColumnMappings.Add("Domain", "Domain");
        }

        /// <summary>
        /// Sends a cutoff of now minus the threshold's absolute length; Duration() makes the sign
        /// irrelevant, so a threshold of 2 hours or of -2 hours at 10:00 both give 08:00.
        /// </summary>
        public void CheckExpired(TimeSpan checkTreshold)
        {
            using (var cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_FlowCorrelationCheckExpired"))
            {
                cmd.Parameters.Add("@CheckThreshold", SqlDbType.DateTime).Value = DateTime.Now.Add(-checkTreshold.Duration());
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Warns only when warn logging is on and the elapsed milliseconds exceed
        /// SqlHelper.LongRunningQueryTime. The cast truncates, so 95,400 ms is logged as "took 95
        /// seconds".
        /// </summary>
        private static void LogLongRunningQuery(DateTime startTime, string textToLog)
        {
            if (_log.IsWarnEnabled)
            {
                TimeSpan resultTiming = DateTime.Now - startTime;
                if (resultTiming.TotalMilliseconds > SqlHelper.LongRunningQueryTime)
                {
                    _log.WarnFormat("Long Running Query took {1} seconds: {0}", textToLog, (int)resultTiming.TotalSeconds);
                }
            }
        }
        #endregion
    }
}
