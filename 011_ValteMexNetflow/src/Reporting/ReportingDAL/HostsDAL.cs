/*
 * Builds the SQL for the top-endpoint reports over flow data and resolves single hostnames. A
 * first call, where the period interval equals the interval count, yields a batch with two result
 * sets. That batch stores the top N hosts by bytes in a table variable, returns them, and then
 * returns byte totals over time for only those hosts. Later interval calls return just the time
 * series, with the host list carried in ids. tx selects source addresses and rx destination
 * addresses; when both are set the two are joined with UNION ALL. The literal "{0}" and "{1}" left
 * in the text are handed on with the filters to
 * TimePeriodSettingsHelper.FormatQueryForRetentionExtended.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Logging;
using ValteMex.Netflow.Config;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting.ReportingDAL {
    public class HostsDAL : ReportingDALBase {
        private static readonly Log _log = new Log();

        /// <summary>
        /// If the query throws, including a failed cast of the scalar to string, or it yields null
        /// or an empty string, the address text from Utils.IPFromIPSort is returned instead of an
        /// error.
        /// </summary>
        public static string GetHostname(long ipSort) {
            string ret;

            try {
                ret = (string)GetSingleParameter(String.Format(HOST_GET_NAME, ipSort));
            }
            catch (Exception ex) {
                _log.WarnFormat("Failure obtaining hostname for IPSort {0}: {1}", ipSort, ex);
                return Utils.IPFromIPSort(ipSort.ToString());
            }

            if (String.IsNullOrEmpty(ret)) {
                return Utils.IPFromIPSort(ipSort.ToString());
            }

            return ret;
        }

        private const string HOST_GET_NAME = "SELECT Hostname FROM FlowCorrelationPostDNS WHERE IPAddressSort={0}";

        /// <summary>
        /// Placeholders are: {0} the inner per-direction totals, {1} an optional WITH ROLLUP, {2}
        /// the row limit, and {3} the filter id written into a SQL comment. Hosts with no
        /// FlowCorrelationPostDNS row show the address converted from IPSort as both IP and
        /// hostname.
        /// </summary>
        private const string HOST_DETAIL_OUTER_FIRST_TIME = @"-- Top XX Endpoints
-- {3}
SELECT IPSort, isnull(FlowCorrelationPostDNS.[IPAddress],dbo.ConvertFromIPSort(FlowStats2.IPSort))as [IPAddress], isnull(FlowCorrelationPostDNS.[FullHostname],dbo.ConvertFromIPSort(FlowStats2.IPSort)) AS Hostname, TotalBytes, TotalPackets FROM
(
    SELECT TOP {2} IPSort, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets
    FROM (
        {0}
    ) AS FlowStats
    GROUP BY IPSort {1}
    ORDER BY TotalBytes DESC, IPSort
) AS FlowStats2
LEFT OUTER JOIN FlowCorrelationPostDNS ON FlowStats2.IPSort = FlowCorrelationPostDNS.IPAddressSort";
        /// <summary>
        /// Later-interval variant without TOP or rollup: every host in the filtered rows comes
        /// back, ordered by bytes and then IPSort.
        /// </summary>
        private const string HOST_DETAIL_OUTER = @"-- Top XX Endpoints
-- {1}
SELECT IPSort, isnull(FlowCorrelationPostDNS.[IPAddress],dbo.ConvertFromIPSort(FlowStats2.IPSort))as [IPAddress], isnull(FlowCorrelationPostDNS.[FullHostname],dbo.ConvertFromIPSort(FlowStats2.IPSort)) AS Hostname, TotalBytes, TotalPackets FROM
(
    SELECT IPSort, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets
    FROM (
        {0}
    ) AS FlowStats
    GROUP BY IPSort
) AS FlowStats2
LEFT OUTER JOIN FlowCorrelationPostDNS ON FlowStats2.IPSort = FlowCorrelationPostDNS.IPAddressSort
ORDER BY TotalBytes DESC, IPSort";

        /// <summary>
        /// Used on later intervals, where {4} is empty, so the WHERE clause is just the interval
        /// filter plus any IN list from GetTopFilter.
        /// </summary>
        private const string HOST_DETAIL = @"
SELECT {0} AS IPSort, {1} AS StartTime, SUM(TotalBytes) AS TotalBytes
FROM {2}
{3}
WHERE {4} {5}
GROUP BY {0}, StartTime
    
";
        private const string HOST_DETAIL_INNER = @"  
    SELECT {0} AS IPSort, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets
    FROM {1}
    {2}
    WHERE {3}
    GROUP BY {0}
";
        /// <summary>
        /// Regroups the inner rows by host and time, so a host seen as both source and destination
        /// gets one summed row per time.
        /// </summary>
        private const string HOST_TOP_OUTER = @"-- Endpoint Detail Report
-- {1}
SELECT IPSort, StartTime, SUM(TotalBytes) AS TotalBytes FROM
(
    {0}
) AS FlowStats
GROUP BY IPSort, StartTime
ORDER BY StartTime
";
        private const string HOST_TOP_INTERVAL_INNER = @"
    SELECT {0} AS IPSort, {1} AS StartTime, SUM(TotalBytes) AS TotalBytes
    FROM {2}
    {3}
    WHERE {0} IN ({4}) AND {5}
    GROUP BY {0}, StartTime
";
        private const string HOST_TOP_INNER = @"
    SELECT {0} AS IPSort, {1} AS StartTime, SUM(TotalBytes) AS TotalBytes
    FROM {2}
    {3}
    WHERE {0} IN ({4}) AND {5}
    GROUP BY {0}, {1}
";

        /// <summary>
        /// The SELECT from the table variable is the first result set and the detail query {1} is
        /// the second, which is the order ReportingDALBase.Load reads them in.
        /// </summary>
        private const string HOST_ASYNC_BATCH = @"
DECLARE @TopHosts TABLE
(
    IPSort bigint,
    IPAddress varchar(15),
    Hostname varchar(200),
    TotalBytes bigint,
    TotalPackets bigint
)

INSERT INTO @TopHosts
{0}

SELECT * FROM @TopHosts ORDER BY TotalBytes DESC

{1}
";

        private static string BuildAsyncBatch(int count, FilterCollection filters, bool tx, bool rx, System.Collections.ArrayList ids) {
            // For a subsequent interval the temp table is not materialized; the detail query is run with the top IPs added into the filter
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                return BuildHostDetailQuery(String.Empty, filters, tx, rx, ids);
            }

            string topHosts = BuildTopHostsQuery(count, filters, tx, rx);
            string idsList = "SELECT IPSort FROM @TopHosts";
            string detail = BuildHostDetailQuery(idsList, filters, tx, rx, ids);

            return String.Format(HOST_ASYNC_BATCH, topHosts, detail);
        }

        private static string BuildTopHostsQuery(int count, FilterCollection filters, bool tx, bool rx) {
            // With neither direction the inner query would be empty, so the call is rejected.
            if (!rx && !tx)
                throw new ArgumentException("At least one of \"tx\" and \"rx\" must be true.");

            string correlationJoin = String.Format("{0}", filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : String.Empty);
            string fromClause = correlationJoin;
            string query1;
            string query2;
            // The doubled braces leave a literal "{1}" after the filter SQL. The whole-period
            // filter is used on the first call and the single-interval filter otherwise.
            string filterClause = filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount ? String.Format("{0} {{1}}", filters.FilterSQL) : String.Format("{0} {{1}}", filters.GetIntervalFilterSQL());

            if (rx) {
                query1 = String.Format(HOST_DETAIL_INNER, "DestIPSort", "{0}", fromClause, filterClause);

                if (tx)
                    query1 += "\nUNION ALL\n";
            }
            else
                query1 = String.Empty;

            if (tx)
                query2 = String.Format(HOST_DETAIL_INNER, "SourceIPSort", "{0}", fromClause, filterClause);
            else
                query2 = String.Empty;

            // With the Absolute percentage setting, WITH ROLLUP adds a grand-total row whose
            // IPSort is NULL. The limit grows by one so that N real hosts still return, e.g. count
            // 10 gives TOP 11.
            bool withRollup = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute;

            string innerQuery = String.Format("{0}{1}", query1, query2);
            string rollup = withRollup ? " WITH ROLLUP " : String.Empty;

            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                return String.Format(HOST_DETAIL_OUTER, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(innerQuery, filters), filters.FilterID);
            }
            else
            {
                return String.Format(HOST_DETAIL_OUTER_FIRST_TIME,
                    TimePeriodSettingsHelper.FormatQueryForRetentionExtended(innerQuery, filters),
                    rollup,
                    withRollup ? count + 1 /* Rollup has null IP, increase row limit by 1 to account for it.*/ : count,
                    filters.FilterID);
            }
        }

        /// <summary>
        /// When the report type loads by intervals, the current interval gets a quoted start time
        /// and the interval filter. On the first call it also adds the previous interval, with both
        /// parts restricted to the top-hosts subquery. Otherwise one query covers the whole filter,
        /// bucketing time by the sample minutes of the period.
        /// </summary>
        private static string BuildHostDetailQuery(string parms, FilterCollection filters, bool tx, bool rx, System.Collections.ArrayList ids)
        {
            #region Interval Query Elements

            string interval = String.Empty;
            string filterInterval = String.Empty;
            string previousInterval = String.Empty;
            string filterPreviousInterval = String.Empty;
            string queryTemplate;
            bool materializeTopHostsAndMakeDecisionOnTimeSeriesContinuation = false;

            // The report name checked follows the direction: both gives TopXXEndpoints, tx only
            // gives TopXXTransmitters, and rx only gives TopXXReceivers.
            if (tx && rx && FilterCollection.LoadByIntervals("TopXXEndpoints", filters.TurnOnProgressiveCharts) ||
                tx && !rx && FilterCollection.LoadByIntervals("TopXXTransmitters", filters.TurnOnProgressiveCharts) ||
                !tx && rx && FilterCollection.LoadByIntervals("TopXXReceivers", filters.TurnOnProgressiveCharts))
            {
                interval = String.Format("'{0}'", filters.GetIntervalStartTime());
                filterInterval = String.Format("{0} {{1}}", filters.GetIntervalFilterSQL());
                previousInterval = String.Format("'{0}'", filters.GetPreviousIntervalStartTime());
                filterPreviousInterval = String.Format("{0} {{1}}", filters.GetPreviousIntervalFilterSQL());

                if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
                {
                    queryTemplate = HOST_DETAIL;
                    materializeTopHostsAndMakeDecisionOnTimeSeriesContinuation = false;
                }
                else
                {
                    queryTemplate = HOST_TOP_INTERVAL_INNER;
                    materializeTopHostsAndMakeDecisionOnTimeSeriesContinuation = true;
                }
            }
            else
            {
                interval = String.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));
                filterInterval = String.Format("{0} {{1}}", filters.FilterSQL);
                queryTemplate = HOST_TOP_INNER;
                materializeTopHostsAndMakeDecisionOnTimeSeriesContinuation = false;
            }
            #endregion

            string correlationJoin = String.Format("{0}", filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : String.Empty);
            string fromClause = correlationJoin;
            string query;
            string previousQuery = String.Empty;
            string query2;
            string previousQuery2 = String.Empty;

            // The ids filter is built twice: on DestIPSort here for the receive side and on
            // SourceIPSort below for the transmit side. Empty ids yield empty strings.
            string top = GetTopFilter(ids, false);
            string newFilterInterval = filterInterval + top;
            string newFilterPreviousInterval = filterPreviousInterval + top;

            if (rx)
            {
                query = String.Format(queryTemplate, "DestIPSort", interval, "{0}", fromClause, parms, newFilterInterval);

                if (tx)
                    query += "\nUNION ALL\n";
                // Previous-interval rows are added only on the first call of interval loading, and
                // they reuse the same top-host filter.
                if (materializeTopHostsAndMakeDecisionOnTimeSeriesContinuation)
                {
                    previousQuery = String.Format(HOST_TOP_INTERVAL_INNER, "DestIPSort", previousInterval, "{0}", fromClause, parms, newFilterPreviousInterval);

                    if (tx)
                        previousQuery += "\nUNION ALL\n";
                }
                else
                {
                    previousQuery = String.Empty;
                }
            }
            else
                query = String.Empty;

            top = GetTopFilter(ids, true);
            newFilterInterval = filterInterval + top;

            if (tx)
            {
                query2 = String.Format(queryTemplate, "SourceIPSort", interval, "{0}", fromClause, parms, newFilterInterval);
                if (materializeTopHostsAndMakeDecisionOnTimeSeriesContinuation)
                {
                    newFilterPreviousInterval = filterPreviousInterval + top;
                    previousQuery2 = String.Format(HOST_TOP_INTERVAL_INNER, "SourceIPSort", previousInterval, "{0}", fromClause, parms, newFilterPreviousInterval);
                }
                else
                {
                    previousQuery2 = String.Empty;
                }
            }
            else
                query2 = String.Empty;

            // Each part goes through FormatQueryForRetentionExtended on its own before the two are
            // joined with UNION ALL.
            string innerQuery = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(String.Format("{0}{1}", query, query2), filters);

            if (materializeTopHostsAndMakeDecisionOnTimeSeriesContinuation)
            {
                string previousInnerQuery = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(String.Format("{0}{1}", previousQuery, previousQuery2), filters);
                innerQuery = innerQuery + " UNION ALL " + previousInnerQuery;
            }

            string queryFilter = String.Format(HOST_TOP_OUTER, innerQuery, filters.FilterID);
            return queryFilter;
        }

        protected override string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx) {
            return BuildTopHostsQuery(count, filters, tx, rx);
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx) {
            return BuildAsyncBatch(count, filters, tx, rx, new System.Collections.ArrayList());
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, System.Collections.ArrayList ids) {
            return BuildAsyncBatch(count, filters, tx, rx, ids);
        }
        
        /// <summary>
        /// Gets the sql to where in the top hosts to be input to host detail query
        /// </summary>
        private static string GetTopFilter(System.Collections.ArrayList ids, bool source)
        {
            // Example: ids {10, 20} with source false give " AND (DestIPSort IN (10, 20) ) ". The
            // trailing ", " is removed after the loop, and values are written unquoted via
            // ToString.
            if (ids.Count > 0)
            {
                string resourceField = source ? "SourceIPSort" : "DestIPSort";

                StringBuilder sb = new StringBuilder();
                sb.Append(" AND (").Append(resourceField).Append(" IN (");
                
                foreach (object r in ids)
                {
                    sb.Append(r.ToString());
                    sb.Append(", ");
                }
                sb.Remove(sb.Length - 2, 2);
                sb.Append(") ) ");

                return sb.ToString();
            }
            else
            {
                return String.Empty;
            }
        }

        protected override DataTable GetTopTable(ReportingDS ds) {
            return ds.TopHosts;
        }

        protected override DataTable GetDetailTable(ReportingDS ds) {
            return ds.HostDetail;
        }

        protected override IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context) {
            return new AsyncTopHostsResult(conn, cmd, result, context);
        }
    }
}
