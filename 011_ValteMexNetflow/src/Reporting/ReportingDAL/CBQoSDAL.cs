/*
 * Builds the SQL for top CBQoS class-map reports and derives a peak bit rate from it. Every batch
 * starts with POLL_INTERVAL, because both query templates pass @PollInterval to
 * dbo.GetBytesForPolicyClassMap. FormatQuery fills the slots the templates share: filter id,
 * period start and end, and conditions. GetConditions builds those conditions from StatsId, the
 * source filter, any class-map filters and the tx/rx flags. BuildBatch keeps the top rows in a
 * table variable so the detail query can take its class ids from it, and the Get*Table overrides
 * map the results to TopCBQoS and CBQoSDetail.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using WebCBQoSDAL = ValteMex.Netflow.Web.Reporting.ReportingDAL.CBQoSDAL;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// Top CBQoS class maps of a node or interface for the statistic StatsId (pre-, post-policy or
    /// drop bytes), from the polled cbQoSStats. The name and configuration lookups are the web
    /// generation's.
    /// </summary>
    public class CBQoSDAL : ReportingDALBase
    {
        /// <summary>cbQoSPolicy.Direction: 1 input, 2 output.</summary>
        public enum CBQoSPolicyDirection
        {
            INPUT = 1,
            OUTPUT = 2
        }

        /// <summary>
        /// This is declared once per batch and read by both templates, so it must come before any
        /// template text. A NULL setting value becomes 300.
        /// </summary>
        private const string POLL_INTERVAL = @"
DECLARE @PollInterval int
SELECT @PollInterval = ISNULL(CAST(Value AS int), 300) FROM NetFlowGlobalSettings WHERE KeyName = 'CBQoSPollingInterval'
";

        /// <summary>{0} filter id, {1} top count, {2} start, {3} end, {4} conditions.</summary>
        private const string CBQOS_TOP = @"
-- Top XX CBQoS Class-maps
-- {0}
SELECT TOP {1} p.PolicyID AS ClassID, MAX(cm.CMName) AS ClassName,
    SUM(dbo.GetBytesForPolicyClassMap('{2}', '{3}', @PollInterval, s.StartDate, s.EndDate, s.Value)) AS TotalBytes,
    MAX(p.Direction) AS Direction, MAX(pm.PolicyName) AS PolicyName
FROM cbQoSStats s
    JOIN cbQoSStatsDescription d ON d.StatsID = s.StatsID
    JOIN cbQoSPolicy p ON p.PolicyID = s.PolicyID
    JOIN cbQoSClassMap cm ON cm.CMID = p.CMID
    JOIN cbQoSPolicyMap pm ON pm.PMID = p.PMID
WHERE '{2}' <= s.EndDate AND '{3}' >= s.StartDate {4}
GROUP BY p.PolicyID
ORDER BY TotalBytes DESC
";

        /// <summary>{0} filter id, {1} sample time of a stats row, {2} start, {3} end, {4} conditions.</summary>
        private const string CBQOS_DETAIL = @"
-- CBQoS Class-map Detail
-- {0}
SELECT p.PolicyID AS ClassID, {1} AS StartTime,
    SUM(dbo.GetBytesForPolicyClassMap('{2}', '{3}', @PollInterval, s.StartDate, s.EndDate, s.Value)) AS TotalBytes
FROM cbQoSStats s
    JOIN cbQoSStatsDescription d ON d.StatsID = s.StatsID
    JOIN cbQoSPolicy p ON p.PolicyID = s.PolicyID
WHERE '{2}' <= s.EndDate AND '{3}' >= s.StartDate {4}
GROUP BY p.PolicyID, {1}
ORDER BY StartTime
";

        /// <summary>
        /// The quoted separators keep the text the same under any culture. The templates quote the
        /// result as a date literal and test '{2}' &lt;= s.EndDate AND '{3}' &gt;= s.StartDate,
        /// which keeps every stats row whose span overlaps the period.
        /// </summary>
        private const string SqlTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";

        /// <summary>
        /// GetConditions compares this with cbQoSStatsDescription.StatsName after doubling single
        /// quotes; null is sent as N''.
        /// </summary>
        public string StatsId { get; set; }

        public static string GetClassName(int policyID)
        {
            return WebCBQoSDAL.GetClassName(policyID);
        }

        public static bool IsCBQoSEnabled(int nodeId, int interfaceId)
        {
            return WebCBQoSDAL.IsCBQoSEnabled(nodeId, interfaceId);
        }

        public static DataSet GetCBQoSConfigurationDetails(int nodeId, int interfaceId, int policyId)
        {
            var data = new DataSet();
            data.Tables.Add(WebCBQoSDAL.GetCBQoSConfigurationDetails(nodeId, interfaceId, policyId));
            return data;
        }

        /// <summary>The bit rate of the busiest of the top class maps over the period, in bits per second.</summary>
        public static long GetHighestBitrate(FilterCollection filters, int count, bool tx, bool rx, string statsId)
        {
            // A throwaway instance carries statsId, because GetConditions reads it from the
            // instance.
            var dal = new CBQoSDAL { StatsId = statsId };
            using (SqlCommand command = Orion.Common.SqlHelper.GetTextCommand(dal.BuildTopQuery(filters, count, tx, rx)))
            using (IDataReader reader = Orion.Common.SqlHelper.ExecuteReader(command))
            {
                // Bytes become bits per second: 90,000,000 bytes over a 900-second period gives
                // 90,000,000 × 8 / 900 = 800,000. The first row is the busiest class map because
                // CBQOS_TOP orders by TotalBytes descending, and column 2 is TotalBytes. No row, a
                // NULL total or a zero-length period gives 0.
                double seconds = (filters.Period.EndTime - filters.Period.StartTime).TotalSeconds;
                return reader.Read() && !reader.IsDBNull(2) && seconds > 0 ? (long)(Convert.ToDouble(reader.GetValue(2)) * 8 / seconds) : 0;
            }
        }

        protected override string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx)
        {
            // The count is formatted with the invariant culture so TOP gets plain digits. Passing
            // null class ids leaves out the IN clause.
            return POLL_INTERVAL + FormatQuery(CBQOS_TOP, filters, count.ToString(CultureInfo.InvariantCulture), GetConditions(filters, tx, rx, null));
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx)
        {
            return BuildBatch(filters, count, tx, rx, new ArrayList());
        }

        /// <summary>The top class maps, then the detail of the given ids, or of the top ones when none are given.</summary>
        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, ArrayList ids)
        {
            // The DT_FIELD expression refers to StartTime, but cbQoSStats has StartDate, so any
            // StartTime in it becomes s.StartDate. The result is both the selected StartTime and a
            // GROUP BY term of CBQOS_DETAIL.
            string sampleTime = string.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period)).Replace("StartTime", "s.StartDate");
            // Given ids are joined as bare numbers, so 12 and 15 give "12,15". With no ids, the
            // detail uses a subquery on @TopClasses and so follows the top rows of this same
            // batch.
            string detailIds = ids.Count > 0 ? string.Join(",", ids.ToArray()) : "SELECT ClassID FROM @TopClasses";
            // The order is fixed: the variable first, then the table whose five columns match
            // CBQOS_TOP's select list, then the insert. Its SELECT is the first result set and the
            // detail is the second. The top query runs even when ids are given.
            return POLL_INTERVAL
                + "DECLARE @TopClasses TABLE (ClassID int, ClassName nvarchar(100), TotalBytes numeric(20,0), Direction int, PolicyName nvarchar(100))\r\n"
                + "INSERT INTO @TopClasses " + FormatQuery(CBQOS_TOP, filters, count.ToString(CultureInfo.InvariantCulture), GetConditions(filters, tx, rx, null))
                + "SELECT * FROM @TopClasses ORDER BY TotalBytes DESC\r\n"
                + FormatQuery(CBQOS_DETAIL, filters, sampleTime, GetConditions(filters, tx, rx, detailIds));
        }

        private static string FormatQuery(string template, FilterCollection filters, string argument, string conditions)
        {
            return string.Format(template, filters.FilterID, argument,
                filters.Period.StartTime.ToString(SqlTimeFormat, CultureInfo.InvariantCulture),
                filters.Period.EndTime.ToString(SqlTimeFormat, CultureInfo.InvariantCulture), conditions);
        }

        /// <summary>The statistic, the source (interface or node), a class map filter, the direction when only one is wanted, and the class ids.</summary>
        private string GetConditions(FilterCollection filters, bool tx, bool rx, string classIds)
        {
            var sql = new StringBuilder();
            sql.AppendFormat(" AND d.StatsName = N'{0}'", (StatsId ?? string.Empty).Replace("'", "''"));
            if (filters.NetflowSource is INetflowInterfaceFilter)
                sql.AppendFormat(" AND p.InterfaceID = {0}", ((INetflowInterfaceFilter)filters.NetflowSource).InterfaceID);
            else
                sql.AppendFormat(" AND p.NodeID = {0}", filters.NetflowSource.NodeID);
            // Each class-map filter adds its own PolicyID equality. Two such filters together
            // therefore match only when they name the same class.
            foreach (INetflowFilter filter in filters)
            {
                if (filter is INetflowCBQoSClassMapFilter)
                    sql.AppendFormat(" AND p.PolicyID = {0}", ((INetflowCBQoSClassMapFilter)filter).ClassID);
            }
            // With both flags set, both directions are kept. Otherwise rx alone gives Direction =
            // 1 (INPUT), and tx alone or neither flag gives 2 (OUTPUT).
            if (!(tx && rx))
                sql.AppendFormat(" AND p.Direction = {0}", (int)(rx ? CBQoSPolicyDirection.INPUT : CBQoSPolicyDirection.OUTPUT));
            // Only the detail query passes ids; the top query passes null.
            if (classIds != null)
                sql.AppendFormat(" AND p.PolicyID IN ({0})", classIds);
            return sql.ToString();
        }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopCBQoS;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.CBQoSDetail;
        }

        protected override IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context)
        {
            return new AsyncTopCBQoSResult(conn, cmd, result, context);
        }
    }

    /// <summary>
    /// This gives AsyncNTABase the same TopCBQoS and CBQoSDetail tables that the DAL's overrides
    /// name.
    /// </summary>
    public class AsyncTopCBQoSResult : AsyncNTABase
    {
        public AsyncTopCBQoSResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context) : base(conn, cmd, res, context) { }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopCBQoS;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.CBQoSDetail;
        }
    }
}
