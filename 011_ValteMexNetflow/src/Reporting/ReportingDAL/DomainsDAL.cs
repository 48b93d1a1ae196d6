/*
 * Builds the SQL text for the top-domains report and its per-time domain detail, and tells the
 * base class which ReportingDS tables and async result type to use. BuildTopQuery returns only the
 * ranked domain query. On the final interval, BuildBatch wraps the ranked query in
 * DOMAIN_ASYNC_BATCH: it stores the top domains in @TopDomains, returns them as the first result
 * set, then runs a detail query whose IN list reads names back from that table, all in one round
 * trip. On earlier intervals BuildBatch returns only a detail query. Each query reads
 * SourceCorrelation for tx and DestCorrelation for rx, joined by UNION ALL when both are set. The
 * text keeps literal {0} and {1} placeholders when it is passed to
 * TimePeriodSettingsHelper.FormatQueryForRetentionExtended.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Text;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// The overrides supply SQL text, target tables and the async result wrapper; no SQL is
    /// executed in this class apart from GetDomainName.
    /// </summary>
    public class DomainsDAL : ReportingDALBase
    {
        #region Const Strings
        /// <summary>
        /// The IP sort value is a long, so it is formatted straight into the statement as a number.
        /// </summary>
        private const string DOMAIN_GET_NAME = 
          "SELECT Domain FROM FlowCorrelationPostDNS WHERE IPAddressSort={0}";

        /// <summary>
        /// {0} is the inner UNION ALL query and {1} is the filter ID, written into a SQL comment
        /// line; rows from both directions are summed again per domain and start time.
        /// </summary>
        private const string DOMAIN_DETAIL_OUTER = @"
-- Domain Detail Report
-- {1}
SELECT DomainName AS DomainName, StartTime, SUM(TotalBytes) AS TotalBytes
FROM (
    {0}
) AS FlowStats
GROUP BY DomainName, StartTime
ORDER BY StartTime
";

        /// <summary>
        /// Placeholders: {0} start time expression, {1} correlation view, {2} receives the literal
        /// "{0}" so the table placeholder survives, {3} join, {4} extra condition text, {5} filter.
        /// It has no IN list, so every non-empty domain is returned.
        /// </summary>
        private const string DOMAIN_DETAIL = @"
SELECT {1}.Domain AS DomainName, {0} as StartTime, SUM(TotalBytes) AS TotalBytes
FROM {2}
{3}
WHERE {1}.Domain <> '' AND {4} {5}
GROUP BY StartTime, {1}.Domain
";

        private const string DOMAIN_DETAIL_INTERVAL_INNER = @"
    SELECT {0} AS StartTime, {1}.Domain AS DomainName, SUM(TotalBytes) AS TotalBytes
    FROM {2}
    {3}
    WHERE {1}.Domain IN ({4}) AND {5}
    GROUP BY StartTime, {1}.Domain
";

        /// <summary>
        /// {0} is repeated in GROUP BY, so with the sample-minute expression from
        /// SqlTemplates.DT_FIELD the rows are summed per time bucket.
        /// </summary>
        private const string DOMAIN_DETAIL_INNER = @"  
    SELECT {0} AS StartTime, {1}.Domain AS DomainName, SUM(TotalBytes) AS TotalBytes
    FROM {2}
    {3}
    WHERE {1}.Domain IN ({4}) AND {5}
    GROUP BY {0}, {1}.Domain
";

        // This is used when the report has not been paged
        private const string DOMAIN_TOP_OUTER_FIRST_TIME = @"
-- Top XX Domain 1
-- {3}
SELECT TOP {2} DomainName AS DomainName, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets
FROM (
    {0}
) AS FlowStats
GROUP BY DomainName {1}
ORDER BY SUM(TotalBytes) DESC, DomainName
";

        /// <summary>
        /// Used on intervals before the last one: it has no TOP and no ROLLUP, so every domain in
        /// the interval is summed; {1} is the filter ID comment.
        /// </summary>
        private const string DOMAIN_TOP_OUTER = @"
-- Top XX Domain 2
-- {1}
SELECT DomainName, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets
FROM (
    {0}
) AS FlowStats
GROUP BY DomainName
ORDER BY SUM(TotalBytes) DESC, DomainName
";
        /// <summary>
        /// {0} is the correlation view, {1} receives the literal "{0}" table placeholder, {2} is
        /// the join and {3} is the period filter carrying its own "{1}" placeholder.
        /// </summary>
        private const string DOMAIN_TOP_INNER = @"
    SELECT  SUM(TotalBytes) AS TotalBytes
            , SUM(TotalPackets) AS TotalPackets
            , {0}.Domain AS DomainName
    FROM {1}
    {2}
    WHERE {0}.Domain <> '' AND {3}
    GROUP BY {0}.Domain
";
        // This is used to get all the details for the top domains in one batch
        private const string DOMAIN_ASYNC_BATCH = @"
DECLARE @TopDomains TABLE
(
    DomainName varchar(50),
    TotalBytes bigint,
    TotalPackets bigint
)

INSERT INTO @TopDomains
{0}

SELECT * FROM @TopDomains ORDER BY TotalBytes DESC

{1}
";
        #endregion

        public static string GetDomainName(long ipSort)
        {
            return (string) GetSingleParameter(String.Format(DOMAIN_GET_NAME, ipSort));
        }

        #region Get_Query
        /// <summary>
        /// The filter ID in the outer query's comment line labels the batch; the actual rows come
        /// from GetInnerDetailQuery.
        /// </summary>
        private static string GetOuterDetailQuery(string parms, FilterCollection filters, bool tx, bool rx, ArrayList ids)
        {
            string sql = string.Format(DOMAIN_DETAIL_OUTER,
                                    GetInnerDetailQuery(parms, filters, tx, rx, ids),
                                    filters.FilterID);
            return sql;
        }

        /// <summary>
        /// This method will form the inner query for a detail report.  It returns
        /// a result set containing the following fields
        ///  - StartTime
        ///  - DomainName      ( distinct names )
        ///  - TotalBytes      ( sum bytes )
        /// </summary>
        private static string GetInnerDetailQuery(string parms, FilterCollection filters, bool tx, bool rx, ArrayList ids)
        {
            string timefield;
            string source_time_field = string.Empty;
            string source_filter;
            string previous_ingress_sql = string.Empty;
            string progCurrentQueryTemplate = string.Empty;
            string previousIngressQuery = string.Empty;
            string previousEgressQuery = string.Empty;
            bool addPreviousIntervalQueryForProgressiveLoading = false;
            // Progressive mode stamps each row with a fixed interval start time instead of
            // bucketing by sample minutes; the same LoadByIntervals check is repeated in the rx
            // branch below.
            bool turnOnProgressiveLoading = FilterCollection.LoadByIntervals("TopXXDomains", filters.TurnOnProgressiveCharts);
            if (turnOnProgressiveLoading)
            {
                // The time is quoted as a literal, so every row of this half carries one
                // StartTime; source_time_field does the same for the previous interval.
                timefield = "'" + filters.GetIntervalStartTime() + "'";
                source_time_field = "'" + filters.GetPreviousIntervalStartTime() + "'";
                // The doubled braces leave a literal "{1}" after the filter text for a later
                // formatting pass.
                source_filter = string.Format("{0} {{1}}", filters.GetIntervalFilterSQL());
                previous_ingress_sql = String.Format("{0} {{1}}", filters.GetPreviousIntervalFilterSQL());
                // Before the last interval, DOMAIN_DETAIL without an IN list is used. On the last
                // interval, the IN-list template is used and a second copy of the query is built
                // for the previous interval.
                if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
                {
                    progCurrentQueryTemplate = DOMAIN_DETAIL;
                }
                else
                {
                    addPreviousIntervalQueryForProgressiveLoading = true;
                    progCurrentQueryTemplate = DOMAIN_DETAIL_INTERVAL_INNER;
                }
            }
            else
            {
                // Without progressive loading, StartTime is a bucketing expression built from the
                // period's sample minutes.
                timefield = String.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));
                source_filter = String.Format("{0} {{1}}", filters.FilterSQL);
                progCurrentQueryTemplate = DOMAIN_DETAIL_INNER;
            }

            string topSourceFilters = String.Empty;
            string topDestFilters = String.Empty;

            string sourceQueryTable = String.Empty;
            string destQueryTable = String.Empty;

            // GetTopFilter adds nothing when ids is empty, so only the period filter applies.
            string top_source_filter = source_filter + GetTopFilter(ids, true);
            string previous_top_source_filter = previous_ingress_sql + GetTopFilter(ids, true);

            if (tx)
            {
                const string VIEW = "SourceCorrelation";
                string source_join_clause = string.Format("{0}{1}", filters.GetCorrelationJoin("Domain"), topSourceFilters);
                // "{0}" is passed as an argument, so it is not consumed here and stays in the text
                // as the table placeholder.
                sourceQueryTable = string.Format(
                    progCurrentQueryTemplate,
                    timefield,
                    VIEW,
                    "{0}",
                    source_join_clause,
                    parms,
                    top_source_filter);
                // The trailing UNION ALL lets the destination query be concatenated directly after
                // this one.
                if (rx)
                    sourceQueryTable = string.Format("{0}\nUNION ALL\n", sourceQueryTable);

                if (addPreviousIntervalQueryForProgressiveLoading)
                {
                    previousIngressQuery = String.Format(
                        progCurrentQueryTemplate,
                        source_time_field,
                        VIEW,
                        "{0}",
                        source_join_clause,
                        parms,
                        previous_top_source_filter);

                    if (rx)
                        previousIngressQuery = String.Format("{0}\nUNION ALL\n", previousIngressQuery);
                }
            }

            if (rx)
            {
                // The destination filters are built from the filter SQL itself, without the " {1}"
                // suffix that the source filters carry.
                string dest_source_filter = FilterCollection.LoadByIntervals("TopXXDomains", filters.TurnOnProgressiveCharts) ? filters.GetIntervalFilterSQL() : filters.FilterSQL;
                string progressivePreviousIntervalFilter = FilterCollection.LoadByIntervals("TopXXDomains", filters.TurnOnProgressiveCharts) ? filters.GetPreviousIntervalFilterSQL() : filters.FilterSQL;

                if (tx)
                {
                    // When both directions are queried, a flow whose two ends resolve to the same
                    // domain is already counted once on the source side; this condition keeps it
                    // from being counted twice for that domain.
                    dest_source_filter += " AND (SourceCorrelation.Domain <> DestCorrelation.Domain)";
                    progressivePreviousIntervalFilter += " AND (SourceCorrelation.Domain <> DestCorrelation.Domain)";
                }
                top_source_filter = dest_source_filter + GetTopFilter(ids, false);
                previous_top_source_filter = progressivePreviousIntervalFilter + GetTopFilter(ids, false);
                string dest_join_clause = string.Format("{0}{1}", filters.GetCorrelationJoin("Domain"), topDestFilters);
                destQueryTable = String.Format(
                    progCurrentQueryTemplate,
                    timefield,
                    "DestCorrelation",
                    "{0}",
                    dest_join_clause,
                    parms,
                    top_source_filter);

                if (addPreviousIntervalQueryForProgressiveLoading)
                {
                    previousEgressQuery = String.Format(
                        progCurrentQueryTemplate,
                        source_time_field,
                        "DestCorrelation",
                        "{0}",
                        dest_join_clause,
                        parms,
                        previous_top_source_filter);
                }
            }

            // On the final progressive interval, the current-interval and previous-interval parts
            // are each formatted for retention and then joined with UNION ALL.
            if (addPreviousIntervalQueryForProgressiveLoading)
            {
                return TimePeriodSettingsHelper.FormatQueryForRetentionExtended(
                    String.Format("{0}{1}", sourceQueryTable, destQueryTable), filters) + " UNION ALL " +
                    TimePeriodSettingsHelper.FormatQueryForRetentionExtended(
                    String.Format("{0}{1}", previousIngressQuery, previousEgressQuery), filters);
            }
            else
            {
                return TimePeriodSettingsHelper.FormatQueryForRetentionExtended(
                    String.Format("{0}{1}", sourceQueryTable, destQueryTable), filters);
            }
            
        }
        #endregion

        #region Top_Conv_Query
        private static string GetInnerTopQuery(FilterCollection filters, bool tx, bool rx)
        {
            // With neither direction set, no query would be produced, so the call is rejected at
            // once.
            if (!rx && !tx) throw new ArgumentException("At least one of \"tx\" or \"rx\" must be true.");

            string egress_query = string.Empty;
            string ingress_query = string.Empty;
            
            // On the last interval (Interval equals IntervalsCount, for example 4 of 4) the whole
            // FilterSQL applies; otherwise only the current interval's filter applies.
            string source_filter = filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount ? string.Format("{0} {{1}}", filters.FilterSQL) : string.Format("{0} {{1}}", filters.GetIntervalFilterSQL());
            string joinfilters = string.Empty;

            if (tx)
            {
                string join_clause = string.Format("{0}{1}", filters.GetCorrelationJoin(true, "Domain"), joinfilters);
                ingress_query = String.Format(
                    DOMAIN_TOP_INNER,
                    "SourceCorrelation",
                    "{0}",
                    join_clause,
                    source_filter);

                if (rx)
                    ingress_query = String.Format("{0}\nUNION ALL\n", ingress_query);
            }
            if (rx)
            {
                string temp_source_filter = source_filter;
                if (tx)
                {
                    // The same self-domain exclusion used in the detail query keeps intra-domain
                    // flows from being summed twice.
                    temp_source_filter += " AND (SourceCorrelation.Domain <> DestCorrelation.Domain)";
                }

                string join_clause = String.Format("{0}{1}", filters.GetCorrelationJoin("Domain"), joinfilters);
                egress_query = String.Format(
                    DOMAIN_TOP_INNER,
                    "DestCorrelation",
                    "{0}",
                    join_clause,
                    temp_source_filter);
            }

            return TimePeriodSettingsHelper.FormatQueryForRetentionExtended(String.Format("{0}{1}", ingress_query, egress_query), filters);
        }

        private static string GetOuterTopQuery(int count, FilterCollection filters, bool tx, bool rx)
        {
            // This text is only written into the first-time template's SQL comment line.
            string filter = filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount ? string.Format("{0} {{1}}", filters.FilterSQL) : string.Format("{0} {{1}}", filters.GetIntervalFilterSQL());
            bool isAbsolute = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute;

            // Earlier intervals return every domain so that it can be merged per interval; ranking
            // and totals are applied only on the last interval.
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                return string.Format(DOMAIN_TOP_OUTER,
                                     GetInnerTopQuery(filters, tx, rx),
                                     filters.FilterID);
            }

            // WITH ROLLUP adds a grand-total row with a null DomainName. Its sum is the largest,
            // so it sorts first, and TOP is raised by one to keep the requested domains: with
            // count 10, TOP 11 returns the total plus 10 domains.
            string totalsGroup = isAbsolute ? "WITH ROLLUP" : string.Empty;
            return string.Format(DOMAIN_TOP_OUTER_FIRST_TIME,
                                 GetInnerTopQuery(filters, tx, rx),
                                 totalsGroup,
                                 count + (isAbsolute ? 1 : 0),
                                 filter);
        }

        // This gets the details for the top x things

        /// <summary>
        /// This method will build up a batch query to return aggregate details for the
        /// top x domains.
        /// </summary>
        private static string BuildAsyncBatch(int count, FilterCollection filters,
            bool tx, bool rx, ArrayList ids)
        {

            // Before the last interval, no ranking is run and the detail query gets an empty parms
            // string.
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                return GetOuterDetailQuery(String.Empty, filters, tx, rx, ids);
            }
            string topQuery = GetOuterTopQuery(count, filters, tx, rx);
            // This becomes the IN list of the detail query, so the details cover exactly the
            // domains that the batch's INSERT placed in @TopDomains.
            string idList = "SELECT DomainName FROM @TopDomains";
            string detailQuery = GetOuterDetailQuery(idList, filters, tx, rx, ids);

            return String.Format(
                DOMAIN_ASYNC_BATCH,
                topQuery,
                detailQuery);
        }
        #endregion

        protected override String BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx)
        {
            return GetOuterTopQuery(count, filters, tx, rx);
        }
        
        protected override String BuildBatch(FilterCollection filters, int count,
            bool tx, bool rx)
        {
            // An empty id list makes GetTopFilter return an empty string, so no LIKE restriction
            // is added.
            return BuildAsyncBatch(count, filters, tx, rx, new ArrayList());
        }

        protected override String BuildBatch(FilterCollection filters, int count,
            bool tx, bool rx, ArrayList ids)
        {
            return BuildAsyncBatch(count, filters, tx, rx, ids);
        }

        /// <summary>
        /// Builds an OR of LIKE tests with quotes doubled; ids {a, b} with sourceTable true give "
        /// AND (SourceCorrelation.Domain LIKE 'a' OR SourceCorrelation.Domain LIKE 'b' )". An empty
        /// list gives an empty string.
        /// </summary>
        private static string GetTopFilter(ArrayList ids, bool sourceTable)
        {
            if (ids.Count > 0)
            {
                string sourceName = sourceTable ? "SourceCorrelation" : "DestCorrelation";
                StringBuilder filter = new StringBuilder();
                filter.Append(" AND (");
                foreach (Object id in ids)
                {
                    filter.Append(sourceName).Append(".Domain LIKE ").Append("'");
                    filter.Append(id.ToString().Replace("'", "''"));
                    filter.Append("' OR ");
                }
                // Drops the "OR " left by the last loop pass, leaving the closing quote and a
                // space before ")".
                filter.Remove(filter.Length - 3, 3);
                filter.Append(")");
                return filter.ToString();
            }
            return String.Empty;
        }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopDomains;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.DomainDetail;
        }

        protected override IAsyncNTAResult  BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context)
        {
            return new AsyncTopDomainsResult(conn, cmd, result, context);
        }
    }

    /// <summary>
    /// Maps the async batch's results onto the same TopDomains and DomainDetail tables that
    /// DomainsDAL names.
    /// </summary>
    public class AsyncTopDomainsResult : AsyncNTABase
    {
        public AsyncTopDomainsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res) : base(conn, cmd, res)
        {    }

        public AsyncTopDomainsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        { }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopDomains;
        }
        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.DomainDetail;
        }
    }
}
