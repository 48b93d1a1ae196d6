/*
 * Builds and runs SQL for the Types of Service reports: a top list of ToS values ranked by bytes,
 * and a time series of bytes per ToS. Queries are composed in layers with string.Format; a literal
 * "{0}" sits in the FROM position and a "{1}" follows the filter, both left for
 * TimePeriodSettingsHelper.FormatQueryForRetentionExtended to fill. The base class reaches this
 * code through BuildTopQuery and BuildBatch, maps results with GetTopTable and GetDetailTable, and
 * wraps async commands through BuildAsyncResult. The static helpers read single columns of a
 * TypesOfService row.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    public class TypesOfServiceDAL : ReportingDALBase
    {
        /// <summary>
        /// Sums bytes per ToS and start time over the inner query or queries, so two inner queries
        /// joined by UNION ALL still come out as one row per ToS and time; {1} is the filter ID,
        /// written into a SQL comment.
        /// </summary>
        private const string TOS_DETAIL_OUTER = @"
-- TypesOfService Detail Report
-- {1}
SELECT FlowStats.TosID AS TosID, StartTime, SUM(TotalBytes) AS TotalBytes FROM (
    {0}
) AS FlowStats
GROUP BY FlowStats.TosID, StartTime
ORDER BY StartTime
";

        /// <summary>
        /// No ToS IN list: BuildAsyncBatch passes an empty {3}, so the WHERE holds only the filter
        /// in {4}.
        /// </summary>
        private const string TOS_DETAIL = @"
SELECT ToS AS TosID, {0} AS StartTime, SUM(TotalBytes) AS TotalBytes 
FROM {1}
{2}
WHERE {3}{4}
GROUP BY ToS, StartTime
";

        /// <summary>
        /// Like TOS_DETAIL_INNER but groups by the StartTime name instead of the {0} expression; it
        /// is used with a quoted constant start time.
        /// </summary>
        private const string TOS_DETAIL_INTERVAL_INNER = @"  
    SELECT ToS AS TosID, {0} AS StartTime, SUM(TotalBytes) AS TotalBytes FROM {1}
    {2}
    WHERE ToS IN ({3}) AND {4}
    GROUP BY ToS, StartTime
";

        private const string TOS_DETAIL_INNER = @"  
    SELECT ToS AS TosID, {0} AS StartTime, SUM(TotalBytes) AS TotalBytes FROM {1}
    {2}
    WHERE ToS IN ({3}) AND {4}
    GROUP BY ToS, {0}
";
        /// <summary>
        /// {2} caps the row count and {1} may add WITH ROLLUP. The rollup total row has a NULL
        /// TosID and the largest sum, so it sorts first and takes one TOP slot. Ties in bytes are
        /// broken by TosID, and the LEFT JOIN keeps IDs that have no name row, giving a NULL
        /// TosName.
        /// </summary>
        private const string TOS_TOP_OUTER_FIRST_TIME = @"
-- Top XX TypesOfService
-- {3}
SELECT FlowStats2.TosID AS TosID, TypesOfService.ToSName AS TosName, TotalBytes, TotalPackets FROM
(
    SELECT TOP {2} 
            FlowStats.TosID AS TosID
            , SUM(FlowStats.TotalBytes) AS TotalBytes
            , SUM(FlowStats.TotalPackets) AS TotalPackets
    FROM (
        {0}
    ) AS FlowStats
    GROUP BY FlowStats.TosID {1}
    ORDER BY SUM(FlowStats.TotalBytes) DESC, FlowStats.TosID
) AS FlowStats2
LEFT OUTER JOIN TypesOfService ON FlowStats2.TosID = TypesOfService.TosID
";

        /// <summary>
        /// No TOP limit: every ToS in the inner query is returned, sorted after the name join.
        /// </summary>
        private const string TOS_TOP_OUTER = @"
-- Top XX TypesOfService
-- {1}
SELECT FlowStats2.TosID AS TosID, TypesOfService.ToSName AS TosName, TotalBytes, TotalPackets FROM
(
    SELECT
            FlowStats.TosID AS TosID
            , SUM(FlowStats.TotalBytes) AS TotalBytes
            , SUM(FlowStats.TotalPackets) AS TotalPackets
    FROM (
        {0}
    ) AS FlowStats
    GROUP BY FlowStats.TosID
) AS FlowStats2
LEFT OUTER JOIN TypesOfService ON FlowStats2.TosID = TypesOfService.TosID
ORDER BY FlowStats2.TotalBytes DESC, FlowStats2.TosID
";

        private const string TOS_TOP_INNER = @"
    SELECT SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, ToS AS TosID
    FROM {0}
    {1}
    WHERE {2}
    GROUP BY ToS
";
        private const string TOS_ASYNC_BATCH = @"
DECLARE @TopTos TABLE
(
    TosID int,
    TosName varchar(50),
    TotalBytes bigint,
    TotalPackets bigint
)

INSERT INTO @TopTos
{0}

SELECT * FROM @TopTos ORDER BY TotalBytes DESC

{1}
";
        public static string GetTypeOfServiceName(int tosID)
        {
            string query = "SELECT ToSName FROM TypesOfService WHERE ToSID=" + tosID;
            using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
            {
                return (string)SqlHelper.ExecuteScalar(cmd);
            }
        }

        public static string GetTypeOfServiceDSCP(int tosID)
        {
            string query = "SELECT DSCP FROM TypesOfService WHERE ToSID=" + tosID;
            using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
            {
                return (string)SqlHelper.ExecuteScalar(cmd);
            }
        }

        /// <summary>
        /// Unboxing cast: the scalar must come back as a byte value, otherwise InvalidCastException
        /// is thrown.
        /// </summary>
        public static byte GetTypeOfServiceDSCPinByte(int tosID)
        {
            string query = "SELECT DSCPinByte FROM TypesOfService WHERE ToSID=" + tosID;
            using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
            {
                return (byte)SqlHelper.ExecuteScalar(cmd);
            }
        }

        public static ReportingDS GetToSDetail(ReportingDS.TopToSDataTable table, FilterCollection filters)
        {
            ReportingDS toSList = new ReportingDS();

            // ZeroFill runs on the new set's ToSDetail before any query rows are loaded into it.
            ReportingDS.ZeroFill(table, toSList.ToSDetail, filters.Period);

            string tosIDList = string.Empty;

            // Joins the top IDs with commas, e.g. rows 0, 32, 46 give "0,32,46"; with no rows the
            // list stays empty.
            foreach (ReportingDS.TopToSRow row in table.Rows)
            {
                if (string.IsNullOrEmpty(tosIDList))
                {
                    tosIDList = row.TosID.ToString();
                }
                else
                {
                    tosIDList = $"{tosIDList},{row.TosID}";
                }
            }

            string dateTimeField = string.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));
            string correlationSql = $"{(filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty)}";
            // string.Format("{0} {{1}}", f) yields "f {1}", keeping a {1} slot after the filter
            // for the retention formatter.
            string unformattedInnerSql = string.Format(TOS_DETAIL_INNER, dateTimeField, "{0}", correlationSql, tosIDList, string.Format("{0} {{1}}", filters.FilterSQL));
            string unformattedOuterSql = string.Format(TOS_DETAIL_OUTER, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(unformattedInnerSql, filters), filters.FilterID);

            using (SqlCommand cmd = SqlHelper.GetTextCommand(unformattedOuterSql))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    // Upsert merges query rows into the pre-filled rows by key, and AcceptChanges
                    // then marks every row unchanged.
                    toSList.ToSDetail.Load(reader, LoadOption.Upsert);
                    toSList.ToSDetail.AcceptChanges();
                    return toSList;
                }
            }
        }

        private static string BuildTopToSQuery(int count, FilterCollection filters)
        {
            // The whole-period filter is used only when Interval equals IntervalsCount; otherwise
            // the current interval's filter applies.
            string filter = filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount
                                ? string.Format("{0} {{1}}", filters.FilterSQL)
                                : string.Format("{0} {{1}}", filters.GetIntervalFilterSQL());
            string correlationSql = $"{(filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty)}";
            string topInnerSQL = correlationSql;
            string innerSQL, sql;
            bool absolute = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute;
            // While the interval is below IntervalsCount, the query has no TOP and no rollup, so
            // every ToS is returned.
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                innerSQL = string.Format(TOS_TOP_INNER, "{0}", topInnerSQL, string.Format("{0} {{1}}", filter));
                return string.Format(TOS_TOP_OUTER, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(innerSQL, filters), filters.FilterID);
            }
            string widthRollup = absolute ? " WITH ROLLUP " : string.Empty;
            innerSQL = string.Format(TOS_TOP_INNER, "{0}", topInnerSQL, string.Format("{0} {{1}}", filter));
            // Arguments: {0} inner query, {1} rollup clause, {2} TOP size, {3} filter ID. With
            // absolute percentages a count of 10 becomes TOP 11, leaving room for the rollup total
            // row.
            sql = string.Format(TOS_TOP_OUTER_FIRST_TIME, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(innerSQL, filters),
                widthRollup,
                absolute ? count + 1 : count, filters.FilterID);
            return sql;
        }

        private static string BuildAsyncBatch(int count, FilterCollection filters, ArrayList ids)
        {
            string filter, detailedSQL;
            string dateTimeField, detailedSource;
            string det, prev;
            bool intervals = false;
            bool loadByIntervals = FilterCollection.LoadByIntervals("TopXXTypesofService", filters.TurnOnProgressiveCharts);
            // Default ID source for the detail query; it only works inside TOS_ASYNC_BATCH, where
            // @TopTos is declared.
            string detailWithIdsSQL = "SELECT TosID FROM @TopTos";
            if (loadByIntervals)
            {
                // Quoted interval start, so every detail row of this interval gets the same
                // StartTime.
                dateTimeField = "'" + filters.GetIntervalStartTime() + "'";
                filter = string.Format("{0} {{1}}", filters.GetIntervalFilterSQL());
                if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
                {
                    // Cleared because this path returns the detail query on its own, without the
                    // batch that declares @TopTos.
                    detailWithIdsSQL = string.Empty;
                    detailedSource = TOS_DETAIL;
                }
                else
                {
                    intervals = true;
                    detailedSource = TOS_DETAIL_INTERVAL_INNER;
                }
            }
            else
            {
                // Without interval loading, StartTime comes from the DT_FIELD expression built
                // from the period's sample minutes.
                dateTimeField = string.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));
                detailedSource = TOS_DETAIL_INNER;
                filter = string.Format("{0} {{1}}", filters.FilterSQL);
            }
            string correlationSql = $"{(filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty)}";
            string detailSubQuery = correlationSql;
            // Fills {0} time field, keeps "{0}" for the table, then join, ID source, and filter
            // followed by the optional GetTopFilter clause.
            det = string.Format(detailedSource, dateTimeField, "{0}", detailSubQuery, detailWithIdsSQL, filter + GetTopFilter(ids));
            det = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(det, filters);
            // The previous interval is queried with its own start time and filter and appended
            // with UNION ALL; the outer query keeps the two intervals apart because it groups by
            // StartTime.
            if (intervals)
            {
                prev = string.Format(detailedSource, string.Format("'{0}'", filters.GetPreviousIntervalStartTime()), "{0}",
                    detailSubQuery, detailWithIdsSQL, string.Format("{0} {{1}}", filters.GetPreviousIntervalFilterSQL() + GetTopFilter(ids)));
                prev = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(prev, filters);
                det = det + " UNION ALL " + prev;
            }
            detailedSQL = string.Format(TOS_DETAIL_OUTER, det, filters.FilterID);
            // Partial intervals get only the detail query, with no top list.
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                return detailedSQL;
            }
            // Reaching here means Interval is not below IntervalsCount, so BuildTopToSQuery takes
            // its TOP branch, whose columns (TosID, TosName, TotalBytes, TotalPackets) match
            // @TopTos.
            string topSql = BuildTopToSQuery(count, filters);

            return string.Format(TOS_ASYNC_BATCH, topSql, detailedSQL);
        }
        /// <summary>
        /// tx and rx play no part in Types of Service queries.
        /// </summary>
        protected override string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx)
        {
            return BuildTopToSQuery(count, filters);
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx)
        {
            // An empty ID list makes GetTopFilter add nothing.
            return BuildAsyncBatch(count, filters, new ArrayList());
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, ArrayList ids)
        {
            return BuildAsyncBatch(count, filters, ids);
        }

        /// <summary>
        /// Builds a "TS:" filter from the IDs, e.g. 8 and 16 give "TS:8,16" once the trailing comma
        /// is removed, and returns its SQL prefixed with " AND "; no IDs give an empty string.
        /// </summary>
        private static string GetTopFilter(ArrayList ids)
        {
            if (ids.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("TS:");
                foreach (object id in ids)
                {
                    sb.Append(id.ToString());
                    sb.Append(",");
                }
                sb.Remove(sb.Length - 1, 1);
                TypeOfServiceFilter filter = new TypeOfServiceFilter(sb.ToString());
                return " AND " + filter.FilterSQL(true, true);
            }
            return string.Empty;
        }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopToS;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ToSDetail;
        }

        protected override IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context)
        {
            // Wraps the running command so its results load into the Types of Service tables.
            return new AsyncTopToSResult(conn, cmd, result, context);
        }
    }
}
