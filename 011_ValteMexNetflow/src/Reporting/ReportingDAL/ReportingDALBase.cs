/*
 * Base for the report data-access classes: subclasses supply query text and target tables, and
 * this class runs the query and loads the result sets into a ReportingDS. GetReport runs the query
 * synchronously. The BeginGetReport overloads start it with BeginExecuteReader on a connection
 * from AsyncDBHelper and hand the connection, command and pending result to the subclass's
 * IAsyncNTAResult, which then owns them. Before the query is built, the interval is set and the
 * static TimePeriod.OriginalEndTime is recorded under a shared lock.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Netflow.Config;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting.ReportingDAL {
    public abstract class ReportingDALBase {
        /// <summary>
        /// Held while TimePeriod.OriginalEndTime is set and read back, so a report on another
        /// thread cannot change it in between.
        /// </summary>
        private static readonly object originalEndTimeLock = new object();

        public static object GetSingleParameter(string query) {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
                return SqlHelper.ExecuteScalar(cmd);
        }

        public static void Load(SqlDataReader reader, DataTable topTable, DataTable detailTable, TimePeriod period)
        {
            Load(reader, topTable, detailTable, period, String.Empty, false);
        }

        // Used by Progressive Charts
        public static void Load(SqlDataReader reader, DataTable topTable, DataTable detailTable, TimePeriod period, string resourceName, bool progressiveLoad)
        {
            // Takes either top rows then detail, or detail only. A first set with a StartTime
            // column counts as detail, and the top table is left empty. DataTable.Load moves to
            // the next result set and closes the reader when none remain, so IsClosed shows
            // whether detail is still unread.
            bool load = true;
            // Only load the top table when the result set is not a detail set
            for (int i = 0; i < reader.FieldCount; i ++)
                if (reader.GetName(i) == "StartTime")
                {
                    load = false;
                    break;
                }

            if (load) topTable.Load(reader);

            if (!reader.IsClosed)
            {
                // ZeroFill receives the top rows, period and resource name before the detail
                // arrives, and is skipped when no top rows were loaded.
                if (topTable.Rows.Count != 0)
                {
                    ReportingDS.ZeroFill(topTable, detailTable, period, resourceName, progressiveLoad);
                }

                // Upsert merges incoming rows into existing rows with the same key, and
                // AcceptChanges then marks all detail rows unchanged.
                detailTable.Load(reader, LoadOption.Upsert);

                detailTable.AcceptChanges();
            }
        }

        public ReportingDS GetReport(FilterCollection filters, int count, bool tx, bool rx, bool includeAreaChartData) {
            // Setting Interval to IntervalsCount makes subclasses build the first-call,
            // whole-period query, which in HostsDAL is the top hosts plus their detail.
            filters.PeriodFilter.Interval = filters.Period.IntervalsCount;
            lock (originalEndTimeLock)
                TimePeriod.OriginalEndTime = filters.Period.EndTime;

            string query = includeAreaChartData ? BuildBatch(filters, count, tx, rx) : BuildTopQuery(filters, count, tx, rx);

            ReportingDS data = new ReportingDS();

            using (SqlCommand command = SqlHelper.GetTextCommand(query))
            using (SqlDataReader reader = (SqlDataReader)SqlHelper.ExecuteReader(command))
                Load(reader, GetTopTable(data), GetDetailTable(data), filters.Period);

            return data;
        }

        public IAsyncNTAResult BeginGetReport(FilterCollection filters, int count, bool tx, bool rx, bool includeAreaChartData) {
            string query = includeAreaChartData ? BuildBatch(filters, count, tx, rx) : BuildTopQuery(filters, count, tx, rx);
            // Nothing is disposed here: the returned result releases the connection and command in
            // GetData, Cancel, Dispose or its finalizer.
            SqlConnection connection = AsyncDBHelper.OpenAsyncSqlConnection();
            SqlCommand command = new SqlCommand(query, connection);
            IAsyncResult result = command.BeginExecuteReader();
            return BuildAsyncResult(connection, command, result, new AsyncNTAContext(filters.Period, filters.TurnOnProgressiveCharts));
        }

        public IAsyncNTAResult BeginGetReport(FilterCollection filters, int count, bool tx, bool rx, bool includeAreaChartData, int interval, bool turnOnProgressiveCharting) 
        {
            return BeginGetReport(filters, count, tx, rx, includeAreaChartData, interval, turnOnProgressiveCharting, new System.Collections.ArrayList());
        }

        public IAsyncNTAResult BeginGetReport(FilterCollection filters, int count, bool tx, bool rx, bool includeAreaChartData, int interval, bool turnOnProgressiveCharting, CountriesDAL.CountryResourceType countryResourceType) 
        {
            return BeginGetReport(filters, count, tx, rx, includeAreaChartData, interval, turnOnProgressiveCharting, new System.Collections.ArrayList(), countryResourceType);
        }

        /// <summary>
        /// ids reaches BuildBatch only, and the top-only query ignores it. A list filled by
        /// AsyncNTABase.GetData on the first interval can limit later detail queries to those
        /// hosts.
        /// </summary>
        public IAsyncNTAResult BeginGetReport(FilterCollection filters, int count, bool tx, bool rx, bool includeAreaChartData, int interval, bool turnOnProgressiveCharting, System.Collections.ArrayList ids) 
        {
            FirstInitialization(filters, interval, turnOnProgressiveCharting);

            string query = includeAreaChartData ? BuildBatch(filters, count, tx, rx, ids) : BuildTopQuery(filters, count, tx, rx);
            SqlConnection connection = AsyncDBHelper.OpenAsyncSqlConnection();
            SqlCommand command = new SqlCommand(query, connection);
            IAsyncResult result = command.BeginExecuteReader();
            return BuildAsyncResult(connection, command, result, new AsyncNTAContext(filters.PeriodFilter.Period, filters.TurnOnProgressiveCharts));
        }

        // Used by Progressive Charts
        public IAsyncNTAResult BeginGetReport(FilterCollection filters, int count, bool tx, bool rx, bool includeAreaChartData, int interval, bool turnOnProgressiveCharting, System.Collections.ArrayList ids, CountriesDAL.CountryResourceType countryResourceType) 
        {
            FirstInitialization(filters, interval, turnOnProgressiveCharting);

            string query = includeAreaChartData ? BuildBatch(filters, count, tx, rx, ids, countryResourceType) : BuildTopQuery(filters, count, tx, rx);
            SqlConnection connection = AsyncDBHelper.OpenAsyncSqlConnection();
            SqlCommand command = new SqlCommand(query, connection);
            IAsyncResult result = command.BeginExecuteReader();
            return BuildAsyncResult(connection, command, result, new AsyncNTAContext(filters.PeriodFilter.Period, filters.TurnOnProgressiveCharts));
        }

        // Routines common to the various frequency intervals
        private void FirstInitialization(FilterCollection filters, int interval, bool turnOnProgressiveCharting)
        {
            filters.PeriodFilter.Interval = interval;

            // The end time is recorded only for the full interval. ReinitializeFromOriginalTime
            // runs inside the same lock, so no other report can set OriginalEndTime between the
            // two steps.
            lock (originalEndTimeLock)
            {
                if (interval == filters.PeriodFilter.Period.IntervalsCount)
                    TimePeriod.OriginalEndTime = filters.Period.EndTime;

                filters.PeriodFilter.Period.ReinitializeFromOriginalTime();
            }

            // Calculate the time difference from the start of the period up to the current minute
            DateTime time = DateTime.Now;
            DateTime current = new DateTime(time.Year, DateTime.Now.Month, DateTime.Now.Day, 
                DateTime.Now.Hour, DateTime.Now.Minute, 0);
            TimeSpan materialize = current.Subtract(filters.Period.StartTime);

            // Progressive charts stay on only when requested and more minutes than the threshold
            // have passed since the period start. E.g. start 10:00 and now 10:37:45 drop the
            // seconds to give 37, which passes a threshold of 30 but not 40.
            filters.TurnOnProgressiveCharts = turnOnProgressiveCharting && materialize.TotalMinutes > ModuleConfig.EnableProgressiveChartTimeThreshold;
        }

        #region Abstractions
        protected abstract string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx);
        protected abstract string BuildBatch(FilterCollection filters, int count, bool tx, bool rx);
        protected abstract string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, System.Collections.ArrayList ids);
        /// <summary>
        /// Yields an empty query unless a subclass overrides it.
        /// </summary>
        protected virtual string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, System.Collections.ArrayList ids, CountriesDAL.CountryResourceType countryResourceType) 
        { return String.Empty; }
        protected abstract DataTable GetTopTable(ReportingDS ds);
        protected abstract DataTable GetDetailTable(ReportingDS ds);
        protected abstract IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context);
        #endregion
    }
}
