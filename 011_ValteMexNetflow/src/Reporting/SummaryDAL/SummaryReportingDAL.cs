/*
 * Fetches the Top-N summary lists for flow data (applications, protocols, countries, IP address
 * groups, types of service, endpoints and conversations) by calling one stored procedure per list.
 * Each list has a synchronous Get method that fills a fresh ReportingDS through
 * ReportingDALBase.Load. Each also has a Begin method that opens its own connection, starts the
 * reader, and hands connection, command and pending result to an AsyncNTABase subclass. Both paths
 * share PrepareTopXXProcedureParams, which adds the time window, the row count and an SQL fragment
 * built from the current account's limitations. The subclasses at the end choose which top and
 * detail tables of ReportingDS are filled, preparing the top table with SetupTable first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Netflow.Reporting.SummaryDAL;
using ValteMex.Orion.Common;
using System.Net.Sockets;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.ReportGeneratorDAL;
using ValteMex.Orion.Web;

namespace ValteMex.Netflow.Reporting.SummaryDAL
{
    /// <summary>
    /// Summary State report DAL
    /// Data Access Layer class for summary report building.
    /// </summary>
    public class SummaryReportingDAL
    {
        public static List<Limitation> Limitations;
        public static ReportingDS GetTopApps(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            // A new ReportingDS per call keeps SetupTable from adding NodeID and InterfaceID twice
            // to the same table, which the column collection rejects with a
            // DuplicateNameException.
            ReportingDS ds = new ReportingDS();
            // The table is prepared before Load runs, so rows go into a table that already has the
            // NodeID and InterfaceID columns and no constraints.
            SetupTable(ds.TopApps);

            //Start executing queries
            SqlCommand cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_NetFlowTopXXBeginGetTopApps");
            PrepareTopXXProcedureParams(cmd, period, count);

            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                // The cast assumes SqlHelper.ExecuteReader returns a SqlDataReader; any other
                // reader type throws InvalidCastException. Load fills both the top table and its
                // matching detail table from this one reader, and the using block disposes the
                // reader afterwards.
                ReportingDALBase.Load((SqlDataReader)reader, ds.TopApps, ds.AppDetail, period.Period);
            }

            return ds;
        }

        public static IAsyncNTAResult BeginGetTopApps(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            // Unlike the synchronous path, this opens its own connection, because the command has
            // to stay on it until the reader completes after this method has returned.
            SqlConnection conn = AsyncDBHelper.OpenAsyncSqlConnection();
            string sp = "dbo.swsp_NetFlowTopXXBeginGetTopApps";
            SqlCommand cmd = new SqlCommand(sp, conn) { CommandType = CommandType.StoredProcedure };

            PrepareTopXXProcedureParams(cmd, period, count);

            // This only starts execution. The reader is collected later through the returned
            // result object, which also receives the connection and command, since this method
            // closes neither.
            IAsyncResult result = cmd.BeginExecuteReader();
            // The context is built from the same period.Period that supplied the query's start and
            // end parameters.
            return new SummaryAppResult(conn, cmd, result,
                new AsyncNTAContext(period.Period));
        }

        public static ReportingDS GetTopProtocols(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            ReportingDS ds = new ReportingDS();

            SetupTable(ds.TopProtocols);

            // Same sequence as GetTopApps with the protocol procedure; rows land in TopProtocols
            // and ProtocolDetail.
            SqlCommand cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_NetFlowTopXXBeginGetTopProtocols");
            PrepareTopXXProcedureParams(cmd, period, count);

            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                ReportingDALBase.Load((SqlDataReader)reader, ds.TopProtocols, ds.ProtocolDetail, period.Period);
            }

            return ds;
        }

        public static IAsyncNTAResult BeginGetTopProtocols(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            SqlConnection conn = AsyncDBHelper.OpenAsyncSqlConnection();
            string sp = "dbo.swsp_NetFlowTopXXBeginGetTopProtocols";
            SqlCommand cmd = new SqlCommand(sp, conn) { CommandType = CommandType.StoredProcedure };

            PrepareTopXXProcedureParams(cmd, period, count);

            IAsyncResult result = cmd.BeginExecuteReader();
            return new SummaryProtocolResult(conn, cmd, result,
                new AsyncNTAContext(period.Period));
        }

        public static ReportingDS GetTopCountries(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            ReportingDS ds = new ReportingDS();

            SetupTable(ds.TopCountries);

            SqlCommand cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_NetFlowTopXXBeginGetTopCountries");
            PrepareTopXXProcedureParams(cmd, period, count);

            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                ReportingDALBase.Load((SqlDataReader)reader, ds.TopCountries, ds.CountryDetail, period.Period);
            }

            return ds;
        }

        public static IAsyncNTAResult BeginGetTopCountries(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            SqlConnection conn = AsyncDBHelper.OpenAsyncSqlConnection();
            string sp = "dbo.swsp_NetFlowTopXXBeginGetTopCountries";
            SqlCommand cmd = new SqlCommand(sp, conn) { CommandType = CommandType.StoredProcedure };

            PrepareTopXXProcedureParams(cmd, period, count);

            IAsyncResult result = cmd.BeginExecuteReader();
            return new SummaryCountryResult(conn, cmd, result,
                new AsyncNTAContext(period.Period));
        }

        public static ReportingDS GetTopIPAddressGroups(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            ReportingDS ds = new ReportingDS();
            SetupTable(ds.TopIPGroups);

            SqlCommand cmd = SqlHelper.GetStoredProcCommand("swsp_NetFlowTopXXBeginGetTopIPAddressGroups");
            PrepareTopXXProcedureParams(cmd, period, count);

            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                ReportingDALBase.Load((SqlDataReader)reader, ds.TopIPGroups, ds.IPGroupDetail, period.Period);
            }

            return ds;
        }

        public static IAsyncNTAResult BeginGetTopIPAddressGroups(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            SqlConnection conn = AsyncDBHelper.OpenAsyncSqlConnection();
            string sp = "dbo.swsp_NetFlowTopXXBeginGetTopIPAddressGroups";
            SqlCommand cmd = new SqlCommand(sp, conn) { CommandType = CommandType.StoredProcedure };

            PrepareTopXXProcedureParams(cmd, period, count);

            IAsyncResult result = cmd.BeginExecuteReader();
            return new SummaryIPGroupResult(conn, cmd, result,
                new AsyncNTAContext(period.Period));
        }

        public static ReportingDS GetTopTypesOfService(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            ReportingDS ds = new ReportingDS();

            SetupTable(ds.TopToS);

            SqlCommand cmd = SqlHelper.GetStoredProcCommand("swsp_NetFlowTopXXBeginGetTopTypesOfServices");
            PrepareTopXXProcedureParams(cmd, period, count);

            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                ReportingDALBase.Load((SqlDataReader)reader, ds.TopToS, ds.ToSDetail, period.Period);
            }

            return ds;
        }

        public static IAsyncNTAResult BeginGetTopTypesOfService(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            SqlConnection conn = AsyncDBHelper.OpenAsyncSqlConnection();
            string sp = "dbo.swsp_NetFlowTopXXBeginGetTopTypesOfServices";
            SqlCommand cmd = new SqlCommand(sp, conn) { CommandType = CommandType.StoredProcedure };

            PrepareTopXXProcedureParams(cmd, period, count);

            IAsyncResult result = cmd.BeginExecuteReader();
            return new SummaryToSResult(conn, cmd, result,
                new AsyncNTAContext(period.Period));
        }

        /// <summary>
        /// Works like the other Get methods but also takes the tx and rx flags, which are forwarded
        /// to the procedure.
        /// </summary>
        public static ReportingDS GetTopEndpoints(TimePeriodFilter period, int count,
            bool includeAreaChartData, bool tx, bool rx)
        {
            ReportingDS ds = new ReportingDS();

            SetupTable(ds.TopHosts);

            SqlCommand cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_NetFlowTopXXBeginGetTopEndPoints");
            PrepareTopXXProcedureParams(cmd, period, count);

            // The two direction flags are sent as the integers 1 or 0 after the common parameters;
            // when both are false, both parameters are still sent, each with 0.
            cmd.Parameters.AddWithValue("@rx", rx ? 1 : 0);
            cmd.Parameters.AddWithValue("@tx", tx ? 1 : 0);

            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                ReportingDALBase.Load((SqlDataReader)reader, ds.TopHosts, ds.HostDetail, period.Period);
            }

            return ds;
        }

        public static IAsyncNTAResult BeginGetTopEndpoints(TimePeriodFilter period, int count,
            bool includeAreaChartData, bool tx, bool rx)
        {
            SqlConnection conn = AsyncDBHelper.OpenAsyncSqlConnection();
            string sp = "dbo.swsp_NetFlowTopXXBeginGetTopEndPoints";
            SqlCommand cmd = new SqlCommand(sp, conn) { CommandType = CommandType.StoredProcedure };

            PrepareTopXXProcedureParams(cmd, period, count);

            // Same direction flags as GetTopEndpoints, so both forms send an identical parameter
            // list.
            cmd.Parameters.AddWithValue("@rx", rx ? 1 : 0);
            cmd.Parameters.AddWithValue("@tx", tx ? 1 : 0);

            IAsyncResult result = cmd.BeginExecuteReader();
            return new SummaryEndpointResult(conn, cmd, result,
                new AsyncNTAContext(period.Period));
        }

        public static ReportingDS GetTopConversations(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            ReportingDS ds = new ReportingDS();
            SetupTable(ds.TopConversations);

            SqlCommand cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_NetFlowTopXXBeginGetTopConversations");
            PrepareTopXXProcedureParams(cmd, period, count);

            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                ReportingDALBase.Load((SqlDataReader)reader, ds.TopConversations, ds.ConversationDetail, period.Period);
            }

            return ds;
        }

        public static IAsyncNTAResult BeginGetTopConversations(TimePeriodFilter period, int count,
            bool includeAreaChartData)
        {
            SqlConnection conn = AsyncDBHelper.OpenAsyncSqlConnection();
            string sp = "dbo.swsp_NetFlowTopXXBeginGetTopConversations";
            SqlCommand cmd = new SqlCommand(sp, conn) { CommandType = CommandType.StoredProcedure };

            PrepareTopXXProcedureParams(cmd, period, count);

            IAsyncResult result = cmd.BeginExecuteReader();
            return new SummaryConversationResult(conn, cmd, result,
                new AsyncNTAContext(period.Period));
        }

        #region Helper Methods

        /// <summary>
        /// Clears every constraint on the table, then appends integer NodeID and InterfaceID
        /// columns. Calling it twice on the same table throws DuplicateNameException because the
        /// columns already exist, so each table instance may pass through here only once.
        /// </summary>
        public static void SetupTable(DataTable table)
        {
            table.Constraints.Clear();
            table.Columns.Add(new DataColumn("NodeID", typeof(int)));
            table.Columns.Add(new DataColumn("InterfaceID", typeof(int)));
        }

        /// <summary>
        /// Prepares the common parameters for the TopXX stored procedures.
        /// </summary>
        /// <param name="cmd">cmd object.</param>
        /// <param name="period">time period.</param>
        /// <param name="count">row count.</param>
        private static void PrepareTopXXProcedureParams(SqlCommand cmd, TimePeriodFilter period, int count)
        {
            // Format "s" gives the sortable pattern with a T between date and time, no fractional
            // seconds and no time-zone offset, so the procedure receives the window as strings at
            // whole-second precision.
            cmd.Parameters.AddWithValue("@IntervalStartDate", period.Period.StartTime.ToString("s"));
            cmd.Parameters.AddWithValue("@IntervalEndDate", period.Period.EndTime.ToString("s"));
            cmd.Parameters.AddWithValue("@Count", count);
            // The limitation fragment is sent as an ordinary string parameter and is rebuilt for
            // the current account on every call.
            cmd.Parameters.AddWithValue("@AccountLimitation", GetLimitationsFilter());
        }

        /// <summary>
        /// Gets limitations filter SQL code for the current user's account limitations.
        /// </summary>
        private static string GetLimitationsFilter()
        {
            Limitation nodeLimitations, volumeLimitations, interfaceLimitations;
            // Any of the three out values may come back null; nulls are skipped so the loop below
            // only sees real limitations.
            Limitation.GetCurrentAccountLimitations(out nodeLimitations, out volumeLimitations, out interfaceLimitations);
            List<Limitation> limitations = new List<Limitation>();
            if (nodeLimitations != null)
                limitations.Add(nodeLimitations);
            if (volumeLimitations != null)
                limitations.Add(volumeLimitations);
            if (interfaceLimitations != null)
                limitations.Add(interfaceLimitations);

            // This is the template for the final fragment: {0} receives the interface conditions
            // and {1} the node conditions. Even with no limitations, the result still requires a
            // matching enabled NetFlowSources row for InterfaceIDRx.
            string rx = @" AND EXISTS (SELECT * FROM NetFlowSources WITH(nolock) 
                   WHERE NetFlowSources.InterfaceID=InterfaceIDRx AND NetFlowSources.Enabled=1 {0} {1}) ";
            string intf = string.Empty;
            string node = string.Empty;

            foreach (Limitation limitation in limitations)
            {
                // Table names are compared case-insensitively, but the SQL uses the limitation's
                // own spelling of the name. A limitation on any other table adds nothing.
                if (limitation.Type.TableName.Equals("Nodes", StringComparison.InvariantCultureIgnoreCase) ||
                    limitation.Type.TableName.Equals("Volumes", StringComparison.InvariantCultureIgnoreCase))
                {    // volumes have NodeID so we can use the same logic as the Nodes table
                    // Each node or volume limitation appends its own AND clause, so all of them
                    // must hold together. For example, a Nodes limitation with clause C adds " AND
                    // NodeID IN (SELECT NodeID FROM Nodes WITH(nolock) WHERE C)".
                    node += string.Format(@" AND NodeID IN (SELECT NodeID FROM {0} WITH(nolock) 
                                                                  WHERE {1})",
                                          limitation.Type.TableName, limitation.WhereClause);
                }

                if (limitation.Type.TableName.Equals("Interfaces", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Interface limitations always select from the Interfaces table and constrain
                    // NetFlowSources.InterfaceID, which the template already equates with
                    // InterfaceIDRx.
                    intf += string.Format(@" AND NetFlowSources.InterfaceID IN (SELECT InterfaceID FROM Interfaces WITH(nolock) 
                                                                  WHERE {0})", limitation.WhereClause);
                }
            }
            // The fragments are passed as Format arguments rather than format strings, so braces
            // inside WhereClause text are not interpreted here. With only one node limitation, the
            // result is the EXISTS clause ending in "Enabled=1  AND NodeID IN (...))".
            return string.Format(rx, intf, node);
        }
        #endregion
    }
    
    /// <summary>
    /// Async LIVE Netflow Summary State data getter - Specifics for Top Apps
    /// </summary>
    public class SummaryAppResult : AsyncNTABase
    {
        /// <summary>
        /// Passes everything to AsyncNTABase unchanged; the subclass only decides which tables are
        /// used.
        /// </summary>
        public SummaryAppResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {
        }

        /// <summary>
        /// Prepares TopApps on the given data set with SetupTable before returning it; a second
        /// call with the same ReportingDS would add the columns again and throw.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            SummaryReportingDAL.SetupTable(ds.TopApps);
            return ds.TopApps;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            // Returned as is: SetupTable is applied only to top tables, so detail tables keep
            // their constraints and gain no columns.
            return ds.AppDetail;
        }
    }

    /// <summary>
    /// Async LIVE Netflow Summary State data getter - Specifics for Top Protocols
    /// </summary>
    public class SummaryProtocolResult : AsyncNTABase
    {
        public SummaryProtocolResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {
        }

        /// <summary>
        /// Same pattern as SummaryAppResult, using TopProtocols.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            SummaryReportingDAL.SetupTable(ds.TopProtocols);
            return ds.TopProtocols;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ProtocolDetail;
        }
    }

    /// <summary>
    /// Async LIVE Netflow Summary State data getter - Specifics for Top Countries
    /// </summary>
    public class SummaryCountryResult : AsyncNTABase
    {
        public SummaryCountryResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {
        }

        /// <summary>
        /// Same pattern as SummaryAppResult, using TopCountries.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            SummaryReportingDAL.SetupTable(ds.TopCountries);
            return ds.TopCountries;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.CountryDetail;
        }
    }

    /// <summary>
    /// Async LIVE Netflow Summary State data getter - Specifics for Top Types Of Services
    /// </summary>
    public class SummaryToSResult : AsyncNTABase
    {
        public SummaryToSResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {
        }

        /// <summary>
        /// Same pattern as SummaryAppResult, using TopToS.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            SummaryReportingDAL.SetupTable(ds.TopToS);
            return ds.TopToS;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ToSDetail;
        }
    }

    /// <summary>
    /// Async LIVE Netflow Summary State data getter - Specifics for Top IP Address Groups
    /// </summary>
    public class SummaryIPGroupResult : AsyncNTABase
    {
        public SummaryIPGroupResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {
        }

        /// <summary>
        /// Same pattern as SummaryAppResult, using TopIPGroups.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            SummaryReportingDAL.SetupTable(ds.TopIPGroups);
            return ds.TopIPGroups;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.IPGroupDetail;
        }
    }

    /// <summary>
    /// Async LIVE Netflow Summary State data getter - Specifics for Top Endpoints
    /// </summary>
    public class SummaryEndpointResult : AsyncNTABase
    {
        public SummaryEndpointResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {
        }

        /// <summary>
        /// Same pattern as SummaryAppResult, using TopHosts for endpoints.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            SummaryReportingDAL.SetupTable(ds.TopHosts);
            return ds.TopHosts;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.HostDetail;
        }
    }

    /// <summary>
    /// Async LIVE Netflow Summary State data getter - Specifics for Top Conversations
    /// </summary>
    public class SummaryConversationResult : AsyncNTABase
    {
        public SummaryConversationResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {
        }

        /// <summary>
        /// Same pattern as SummaryAppResult, using TopConversations; the detail table is
        /// ConversationDetail.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            SummaryReportingDAL.SetupTable(ds.TopConversations);
            return ds.TopConversations;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ConversationDetail;
        }
    }
}
