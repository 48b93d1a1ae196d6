/*
 * Builds the SQL for top-conversation reports, where a conversation is one source/destination
 * IPSort pair. The inner templates keep {0} and a trailing {1} as literal placeholders.
 * TimePeriodSettingsHelper.FormatQueryForRetentionExtended turns that inner text into the unioned
 * tables that fill the outer template's {0}, and the outer query sums each conversation across
 * them. BuildBatch returns the detail alone when ids are given. Otherwise it wraps BuildTopQuery
 * and the detail in CONVERSATION_ASYNC_BATCH, so the detail reads its ids from @TopConversations.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// Top conversations of a report: the traffic between two endpoints (source and destination
    /// IPSort), over the detail and summary tables of the period. A conversation's key is
    /// "SourceIPSort-DestIPSort", the form the conversation net object "NC:" takes.
    /// </summary>
    public class ConversationsDAL : ReportingDALBase
    {
        private const string KEY = "CAST(SourceIPSort AS varchar(20)) + '-' + CAST(DestIPSort AS varchar(20))";

        /// <summary>{0} the unioned tables, {1} ROLLUP, {2} top count, {3} filter id.</summary>
        private const string CONVERSATION_TOP_OUTER = @"
-- Top XX Conversations
-- {3}
SELECT TOP {2} FlowStats.ConversationID AS ConversationID, MIN(FlowStats.SourceIPSort) AS SourceIPSort, MIN(FlowStats.DestIPSort) AS DestIPSort,
       SUM(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) AS TotalPackets
FROM (
    {0}
) AS FlowStats
GROUP BY FlowStats.ConversationID {1}
ORDER BY SUM(FlowStats.TotalBytes) DESC, FlowStats.ConversationID
";

        /// <summary>{0} key, {1} table, {2} correlation join, {3} filter.</summary>
        private const string CONVERSATION_TOP_INNER = @"
    SELECT {0} AS ConversationID, SourceIPSort, DestIPSort, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets
    FROM {1}
    {2}
    WHERE {3}
    GROUP BY SourceIPSort, DestIPSort
";

        /// <summary>{0} key, {1} sample time, {2} table, {3} correlation join, {4} conversation ids, {5} filter.</summary>
        private const string CONVERSATION_DETAIL_INNER = @"
    SELECT {0} AS ConversationID, {1} AS StartTime, SUM(TotalBytes) AS TotalBytes
    FROM {2}
    {3}
    WHERE {0} IN ({4}) AND {5}
    GROUP BY SourceIPSort, DestIPSort, {1}
";

        /// <summary>
        /// The same conversation and sample time can come from more than one unioned table, so this
        /// sums them again.
        /// </summary>
        private const string CONVERSATION_DETAIL_OUTER = @"
-- Conversation Detail
-- {1}
SELECT FlowStats.ConversationID AS ConversationID, StartTime, SUM(TotalBytes) AS TotalBytes FROM (
    {0}
) AS FlowStats
GROUP BY FlowStats.ConversationID, StartTime
ORDER BY StartTime
";

        /// <summary>
        /// The five columns follow the top query's select list in order. A ROLLUP total row is
        /// stored with a NULL ConversationID, which the detail's IN test never matches.
        /// </summary>
        private const string CONVERSATION_ASYNC_BATCH = @"
DECLARE @TopConversations TABLE
(
    ConversationID varchar(41),
    SourceIPSort bigint,
    DestIPSort bigint,
    TotalBytes bigint,
    TotalPackets bigint
)

INSERT INTO @TopConversations
{0}

SELECT * FROM @TopConversations ORDER BY TotalBytes DESC

{1}
";

        private static string GetCorrelationJoin(FilterCollection filters)
        {
            // This is empty text when no filter needs the correlation join, which leaves that
            // template slot blank.
            return filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty;
        }

        protected override string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx)
        {
            // Interval 0 and the last interval (Interval equal to IntervalsCount) use the
            // whole-period filter. Any other value uses the current interval's range.
            string filter = filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount || filters.PeriodFilter.Interval == 0
                ? filters.FilterSQL : filters.GetIntervalFilterSQL();
            // "{0}" and " {1}" are passed as values, so they stay in the inner text as literal
            // placeholders for FormatQueryForRetentionExtended.
            string inner = string.Format(CONVERSATION_TOP_INNER, KEY, "{0}", GetCorrelationJoin(filters), filter + " {1}");
            // Absolute percentages need a grand total row. Count 10 then gives TOP 11: ten
            // conversations plus the ROLLUP row.
            bool addRollup = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute;
            // With ROLLUP the grand total is one more row.
            return string.Format(CONVERSATION_TOP_OUTER, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(inner, filters),
                addRollup ? " WITH ROLLUP " : string.Empty, addRollup ? count + 1 : count, filters.FilterID);
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx)
        {
            return BuildBatch(filters, count, tx, rx, new ArrayList());
        }

        /// <summary>
        /// The top conversations and their detail in one batch; given ids (an earlier interval's top
        /// conversations, "source-dest") replace the top query.
        /// </summary>
        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, ArrayList ids)
        {
            string sampleTime = string.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));
            // Here, only an interval strictly between 0 and IntervalsCount uses the interval
            // filter.
            bool interval = filters.PeriodFilter.Interval > 0 && filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount;
            string filter = (interval ? filters.GetIntervalFilterSQL() : filters.FilterSQL) + " {1}";
            // Keys are strings, so each given id is quoted with any inner quotes doubled: ids
            // 100-200 and 5-6 give '100-200','5-6'.
            string conversationIds = ids.Count > 0
                ? string.Join(",", Array.ConvertAll(ids.ToArray(), id => "'" + Convert.ToString(id).Replace("'", "''") + "'"))
                : "SELECT ConversationID FROM @TopConversations";
            string inner = string.Format(CONVERSATION_DETAIL_INNER, KEY, sampleTime, "{0}", GetCorrelationJoin(filters), conversationIds, filter);
            string detail = string.Format(CONVERSATION_DETAIL_OUTER, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(inner, filters), filters.FilterID);
            // Given ids skip both the top query and the table variable, so the batch then returns
            // only the detail result set.
            return ids.Count > 0 ? detail : string.Format(CONVERSATION_ASYNC_BATCH, BuildTopQuery(filters, count, tx, rx), detail);
        }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopConversations;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ConversationDetail;
        }

        protected override IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context)
        {
            return new AsyncTopConversationsResult(conn, cmd, result, context);
        }
    }

    /// <summary>
    /// This gives AsyncNTABase the same TopConversations and ConversationDetail tables that the
    /// DAL's overrides name.
    /// </summary>
    public class AsyncTopConversationsResult : AsyncNTABase
    {
        public AsyncTopConversationsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context) : base(conn, cmd, res, context) { }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopConversations;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ConversationDetail;
        }
    }
}
