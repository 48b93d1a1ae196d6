/*
 * Builds the SQL for top IP-address-group reports. Traffic is tied to groups through the join from
 * FilterCollection.GetGroupsJoin, then summed per group and ranked. The inner templates keep {0}
 * and a trailing {1} as literal placeholders, and
 * TimePeriodSettingsHelper.FormatQueryForRetentionExtended makes the unioned tables that the outer
 * query sums by group. BuildBatch returns the detail alone when ids are given. Otherwise it wraps
 * BuildTopQuery and the detail in IPGROUP_ASYNC_BATCH, so the detail picks its group ids from
 * @TopGroups. The static lookups read one group's name or range bound.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// Top IP address groups of a report: the traffic whose source (tx) or destination (rx)
    /// address lies in an enabled group's range, over the detail and summary tables of the period.
    /// </summary>
    public class IPGroupsDAL : ReportingDALBase
    {
        /// <summary>{0} the unioned tables, {1} ROLLUP, {2} top count, {3} filter id.</summary>
        private const string IPGROUP_TOP_OUTER = @"
-- Top XX IP Address Groups
-- {3}
SELECT FlowStats2.IPAddressGroupID AS IPAddressGroupID, IPAddressGroups.IPAddressGroupName AS IPAddressGroupName, TotalBytes, TotalPackets FROM
(
    SELECT TOP {2} FlowStats.IPAddressGroupID AS IPAddressGroupID, SUM(FlowStats.TotalBytes) AS TotalBytes, SUM(FlowStats.TotalPackets) AS TotalPackets
    FROM (
        {0}
    ) AS FlowStats
    GROUP BY FlowStats.IPAddressGroupID {1}
    ORDER BY SUM(FlowStats.TotalBytes) DESC, FlowStats.IPAddressGroupID
) AS FlowStats2
LEFT OUTER JOIN IPAddressGroups ON FlowStats2.IPAddressGroupID = IPAddressGroups.IPAddressGroupID
";

        /// <summary>{0} table, {1} groups join, {2} correlation join, {3} filter.</summary>
        private const string IPGROUP_TOP_INNER = @"
    SELECT SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, Groups.IPAddressGroupID AS IPAddressGroupID
    FROM {0}
    {1}
    {2}
    WHERE {3}
    GROUP BY Groups.IPAddressGroupID
";

        /// <summary>{0} sample time, {1} table, {2} groups join, {3} correlation join, {4} group ids, {5} filter.</summary>
        private const string IPGROUP_DETAIL_INNER = @"
    SELECT Groups.IPAddressGroupID AS IPAddressGroupID, {0} AS StartTime, SUM(TotalBytes) AS TotalBytes
    FROM {1}
    {2}
    {3}
    WHERE Groups.IPAddressGroupID IN ({4}) AND {5}
    GROUP BY Groups.IPAddressGroupID, {0}
";

        /// <summary>
        /// The same group and sample time can come from more than one unioned table, so this sums
        /// them again.
        /// </summary>
        private const string IPGROUP_DETAIL_OUTER = @"
-- IP Address Group Detail
-- {1}
SELECT FlowStats.IPAddressGroupID AS IPAddressGroupID, StartTime, SUM(TotalBytes) AS TotalBytes FROM (
    {0}
) AS FlowStats
GROUP BY FlowStats.IPAddressGroupID, StartTime
ORDER BY StartTime
";

        /// <summary>
        /// The columns follow the top query's select list: id, name, bytes, packets. Group names
        /// are joined after TOP, so only the chosen groups are looked up. A ROLLUP row, when
        /// present, has a NULL id and, through the LEFT OUTER JOIN, a NULL name.
        /// </summary>
        private const string IPGROUP_ASYNC_BATCH = @"
DECLARE @TopGroups TABLE
(
    IPAddressGroupID int,
    IPAddressGroupName varchar(255),
    TotalBytes bigint,
    TotalPackets bigint
)

INSERT INTO @TopGroups
{0}

SELECT * FROM @TopGroups ORDER BY TotalBytes DESC

{1}
";

        public static string GetIPAddressGroupName(long groupID)
        {
            return LookupFunctionsDAL.LookupIPAddressGroupName(groupID);
        }

        public static double GetIPAddressRangeStart(long groupID)
        {
            return Convert.ToDouble(LookupFunctionsDAL.GetScalar("SELECT IPRangeStart FROM IPAddressGroups WHERE IPAddressGroupID=@Value", groupID));
        }

        public static double GetIPAddressRangeEnd(long groupID)
        {
            return Convert.ToDouble(LookupFunctionsDAL.GetScalar("SELECT IPRangeEnd FROM IPAddressGroups WHERE IPAddressGroupID=@Value", groupID));
        }

        private static string GetGroupsJoin(FilterCollection filters, bool tx, bool rx)
        {
            // With both flags the join matches on source or destination, and tx alone uses the
            // source. rx alone, and also neither flag, uses the destination.
            return filters.GetGroupsJoin(tx && rx ? GropJoinType.SimpleSourceDest : tx ? GropJoinType.SimpleSource : GropJoinType.SimpleDest);
        }

        private static string GetCorrelationJoin(FilterCollection filters)
        {
            // This is empty when no filter needs the correlation join, which leaves that template
            // slot blank.
            return filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty;
        }

        protected override string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx)
        {
            // Interval 0 and Interval equal to IntervalsCount use the whole-period filter; any
            // other value uses the interval's range. With 4 intervals, Interval 2 uses the
            // interval filter and Interval 4 the full one.
            string filter = filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount || filters.PeriodFilter.Interval == 0
                ? filters.FilterSQL : filters.GetIntervalFilterSQL();
            // "{0}" and " {1}" go in as values, so they stay in the inner query as literal
            // placeholders for FormatQueryForRetentionExtended.
            string inner = string.Format(IPGROUP_TOP_INNER, "{0}", GetGroupsJoin(filters, tx, rx), GetCorrelationJoin(filters), filter + " {1}");
            // Absolute percentages add WITH ROLLUP and raise TOP by one: count 5 gives TOP 6,
            // which is five groups plus the total row.
            bool addRollup = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute;
            // With ROLLUP the grand total is one more row.
            return string.Format(IPGROUP_TOP_OUTER, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(inner, filters),
                addRollup ? " WITH ROLLUP " : string.Empty, addRollup ? count + 1 : count, filters.FilterID);
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx)
        {
            return BuildBatch(filters, count, tx, rx, new ArrayList());
        }

        /// <summary>
        /// The top groups and their detail in one batch; given ids (an earlier interval's top
        /// groups) replace the top query.
        /// </summary>
        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, ArrayList ids)
        {
            string sampleTime = string.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));
            // Unlike BuildTopQuery, only 0 < Interval < IntervalsCount selects the interval filter
            // here.
            bool interval = filters.PeriodFilter.Interval > 0 && filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount;
            string filter = (interval ? filters.GetIntervalFilterSQL() : filters.FilterSQL) + " {1}";
            // Group ids are integers and are joined unquoted, so 3 and 7 give "3,7". With no ids,
            // the detail reads the ids inserted into @TopGroups earlier in the same batch.
            string groupIds = ids.Count > 0 ? string.Join(",", ids.ToArray()) : "SELECT IPAddressGroupID FROM @TopGroups";
            string inner = string.Format(IPGROUP_DETAIL_INNER, sampleTime, "{0}", GetGroupsJoin(filters, tx, rx), GetCorrelationJoin(filters), groupIds, filter);
            string detail = string.Format(IPGROUP_DETAIL_OUTER, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(inner, filters), filters.FilterID);
            // With ids, the batch is the detail alone, one result set. Without ids, the top rows
            // come first and the detail second.
            return ids.Count > 0 ? detail : string.Format(IPGROUP_ASYNC_BATCH, BuildTopQuery(filters, count, tx, rx), detail);
        }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopIPGroups;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.IPGroupDetail;
        }

        protected override IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context)
        {
            return new AsyncTopIPGroupsResult(conn, cmd, result, context);
        }
    }

    /// <summary>
    /// This gives AsyncNTABase the same TopIPGroups and IPGroupDetail tables that the DAL's
    /// overrides name.
    /// </summary>
    public class AsyncTopIPGroupsResult : AsyncNTABase
    {
        public AsyncTopIPGroupsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context) : base(conn, cmd, res, context) { }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopIPGroups;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.IPGroupDetail;
        }
    }
}
