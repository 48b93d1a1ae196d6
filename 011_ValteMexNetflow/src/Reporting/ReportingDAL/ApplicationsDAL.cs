/*
 * Builds the T-SQL batches behind the top-applications report and looks up display names for
 * application IDs. BuildTopQuery and both BuildBatch overloads route to BuildAsyncBatch. On the
 * last interval it creates a #AppAggregate temp table from BuildAggregateQuery, ranks applications
 * into @TopApps with BuildTopApplicationsQuery, and returns the ranked list followed by per-time
 * traffic from BuildDetailQuery; on earlier intervals it returns only the detail query. Receive
 * traffic is read by SourcePort and transmit traffic by DestPort, with each pair of blocks joined
 * by UNION ALL when both are requested. ApplicationID parses IDs of the form port, port.T or
 * port.U.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ValteMex.Netflow.Charting;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Reporting.ChartData;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// This class represents Applications DAL
    /// </summary>
    public class ApplicationsDAL : ReportingDALBase
    {
        /// <summary>
        /// Filled with a port and 0/1 flags from ApplicationID through Convert.ToInt32 of the
        /// parsed booleans, so 80.T gives Port=80 AND TCP=1 AND UDP=0, and a bare 80 gives TCP=1
        /// AND UDP=1.
        /// </summary>
        private const string APP_GET_NAME = " SELECT ServiceName FROM ServicePorts WHERE Port={0} AND TCP={1} AND UDP={2}";
        /// <summary>
        /// Used only for ports above 100000, which GetApplicationName treats as MultiPortApps AppID
        /// values.
        /// </summary>
        private const string APP_GET_NAME_MP = " SELECT AppName FROM MultiPortApps WHERE AppID={0}";
        /// <summary>
        /// Yields 'All' when the named row has both TCP and UDP set, 'TCP' or 'UDP' when only one
        /// is set, and 'None' when neither is 1 or no row matches, because a missing row makes each
        /// comparison unknown and falls to ELSE.
        /// </summary>
        private const string APP_GET_PROTOCOL_MP = " SELECT CASE WHEN (1=(SELECT TCP FROM MultiPortApps WHERE AppName='{0}')) AND (1=(SELECT UDP FROM MultiPortApps WHERE AppName='{0}')) THEN 'All' WHEN (1=(SELECT TCP FROM MultiPortApps WHERE AppName='{0}')) THEN 'TCP' WHEN (1=(SELECT UDP FROM MultiPortApps WHERE AppName='{0}')) THEN 'UDP' ELSE 'None' END";

        /// <summary>
        /// Interval form of the per-application detail. {0} is a quoted interval start time used as
        /// a constant StartTime, {1} the data source, {2} the WHERE text, {3} an optional
        /// correlation join and {4} SourcePort or DestPort. A flow matches a top application when a
        /// set TCP or UDP bit times 6 or 17 equals its protocol number (TCP=1 gives 6) and its port
        /// matches. A top row with Port -1 instead matches any flow whose port was folded into -1
        /// in #AppAggregate, found through OriginalPort.
        /// </summary>
        private const string APP_DETAIL_INTERVAL_INNER = @"
SELECT TA.AppID AS AppID, {0} AS StartTime, SUM(data.TotalBytes) AS TotalBytes 
FROM {1}
{3} 
INNER JOIN @TopApps TA 
    ON ((TA.TCP * 6 = data.Protocol) OR (TA.UDP * 17 = data.Protocol)) AND 
    ((TA.Port <> -1 AND TA.Port={4}) OR (TA.Port = -1 AND TA.Port IN ( SELECT Port FROM #AppAggregate WHERE OriginalPort={4})))
WHERE 
{2}
GROUP BY TA.AppID, StartTime
";

        /// <summary>
        /// Same join as the interval form, but {0} is a time-bucket expression, so the GROUP BY
        /// repeats the expression itself.
        /// </summary>
        private const string APP_DETAIL_INNER = @"
SELECT TA.AppID AS AppID, {0} AS StartTime, SUM(data.TotalBytes) AS TotalBytes 
FROM {1}
{3} 
INNER JOIN @TopApps TA 
    ON ((TA.TCP * 6 = data.Protocol) OR (TA.UDP * 17 = data.Protocol)) AND 
    ((TA.Port <> -1 AND TA.Port={4}) OR (TA.Port = -1 AND TA.Port IN ( SELECT Port FROM #AppAggregate WHERE OriginalPort={4})))
WHERE 
{2}
GROUP BY TA.AppID, {0}
";

        /// <summary>
        /// Re-sums the UNION ALL of direction blocks, and of the previous-interval blocks when
        /// present, so each AppID and StartTime appears once; {1} only fills the SQL comment line.
        /// </summary>
        private const string APP_DETAIL_INTERVAL_OUTER = @"
-- Applications Detail Report 
-- {1}
SELECT FlowStats.AppID AS AppID, StartTime, SUM(TotalBytes) AS TotalBytes FROM (
    {0}
) AS FlowStats
GROUP BY FlowStats.AppID, StartTime
ORDER BY StartTime
";

        private const string APP_DETAIL_OUTER = @"
-- Applications Detail Report 
-- {1}
SELECT FlowStats.AppID AS AppID, StartTime, SUM(TotalBytes) AS TotalBytes FROM (
    {0}
) AS FlowStats
GROUP BY FlowStats.AppID, StartTime
ORDER BY StartTime
";

        private const string APP_DETAIL = @" 
SELECT {4} AS AppID, {0} AS StartTime, SUM(TotalBytes) AS TotalBytes
FROM {1}
{3}
WHERE {2}
GROUP BY {4}, StartTime
";

        /// <summary>
        /// First-pass ranking over #AppAggregate, where {1} is the TOP count and {2} is either
        /// empty or WITH ROLLUP. Under ROLLUP the HAVING clause keeps the grand-total row (Port and
        /// Protocol both NULL) and drops the per-port subtotals (Port set, Protocol NULL); that
        /// total row gets a NULL ApplicationName. A port with no match in either table gets its
        /// port text as AppID, 'Port n' as its name (for example 'Port -1'), and both protocol
        /// flags set to 1.
        /// </summary>
        private const string APP_TOP_OUTER_FIRST_TIME = @"
-- Top XX Applications
-- {0}
SELECT TOP {1} 
        CASE WHEN SP.Port IS NULL AND MPA.AppID IS NULL THEN cast(FlowStats.Port as varchar) ELSE dbo.BuildAppID(FlowStats.Port, SP.TCP, SP.UDP) END AS AppID,         
        CASE WHEN FlowStats.Port IS NOT NULL THEN CASE WHEN SP.ServiceName IS NULL THEN 
			CASE WHEN MPA.AppName IS NULL THEN 'Port ' + cast(FlowStats.Port as varchar) ELSE MPA.AppName END ELSE SP.ServiceName END ELSE NULL END AS ApplicationName,
        FlowStats.Port AS Port,
        CASE WHEN FlowStats.Port IS NOT NULL AND SP.TCP IS NULL AND MPA.TCP IS NULL THEN 1 ELSE CASE WHEN SP.TCP IS NULL THEN MPA.TCP ELSE SP.TCP END END AS TCP,
        CASE WHEN FlowStats.Port IS NOT NULL AND SP.UDP IS NULL AND MPA.UDP IS NULL THEN 1 ELSE CASE WHEN SP.UDP IS NULL THEN MPA.UDP ELSE SP.UDP END END AS UDP,
        SUM(TotalBytes) AS Bytes, 
        SUM(TotalPackets) AS Packets FROM (
    SELECT 
        SUM(TotalBytes) AS TotalBytes, 
        SUM(TotalPackets) AS TotalPackets, 
        Port AS Port,        
        Protocol AS Protocol
    FROM #AppAggregate
    GROUP BY Port, Protocol {2}
    HAVING (Port IS NOT NULL AND Protocol IS NOT NULL ) OR (Port IS NULL AND Protocol IS NULL )
    
) AS FlowStats
LEFT OUTER JOIN ServicePorts SP ON SP.Port = FlowStats.Port AND ((SP.TCP * 6 = FlowStats.Protocol) OR (SP.UDP * 17 = FlowStats.Protocol))
LEFT OUTER JOIN MultiPortApps MPA ON FlowStats.Port = MPA.AppID AND FlowStats.Port > 100000
GROUP BY 
CASE WHEN SP.Port IS NULL AND MPA.AppID IS NULL THEN cast(FlowStats.Port as varchar) ELSE dbo.BuildAppID(FlowStats.Port, SP.TCP, SP.UDP) END, 
CASE WHEN FlowStats.Port IS NOT NULL THEN CASE WHEN SP.ServiceName IS NULL THEN 
			CASE WHEN MPA.AppName IS NULL THEN 'Port ' + cast(FlowStats.Port as varchar) ELSE MPA.AppName END ELSE SP.ServiceName END ELSE NULL END, 
FlowStats.Port,
CASE WHEN FlowStats.Port IS NOT NULL AND SP.TCP IS NULL AND MPA.TCP IS NULL THEN 1 ELSE CASE WHEN SP.TCP IS NULL THEN MPA.TCP ELSE SP.TCP END END,
CASE WHEN FlowStats.Port IS NOT NULL AND SP.UDP IS NULL AND MPA.UDP IS NULL THEN 1 ELSE CASE WHEN SP.UDP IS NULL THEN MPA.UDP ELSE SP.UDP END END
ORDER BY SUM(TotalBytes) DESC
";

        /// <summary>
        /// Same ranking with no TOP and no ROLLUP, so every aggregated port is returned; only {0}
        /// is used.
        /// </summary>
        private const string APP_TOP_OUTER = @"
-- Top XX Applications
-- {0}
SELECT  
        CASE WHEN SP.Port IS NULL AND MPA.AppID IS NULL THEN cast(FlowStats.Port as varchar) ELSE dbo.BuildAppID(FlowStats.Port, SP.TCP, SP.UDP) END AS AppID,         
        CASE WHEN FlowStats.Port IS NOT NULL THEN CASE WHEN SP.ServiceName IS NULL THEN 
			CASE WHEN MPA.AppName IS NULL THEN 'Port ' + cast(FlowStats.Port as varchar) ELSE MPA.AppName END ELSE SP.ServiceName END ELSE NULL END AS ApplicationName,
        FlowStats.Port AS Port,
        CASE WHEN FlowStats.Port IS NOT NULL AND SP.TCP IS NULL AND MPA.TCP IS NULL THEN 1 ELSE CASE WHEN SP.TCP IS NULL THEN MPA.TCP ELSE SP.TCP END END AS TCP,
        CASE WHEN FlowStats.Port IS NOT NULL AND SP.UDP IS NULL AND MPA.UDP IS NULL THEN 1 ELSE CASE WHEN SP.UDP IS NULL THEN MPA.UDP ELSE SP.UDP END END AS UDP,
        SUM(TotalBytes) AS Bytes, 
        SUM(TotalPackets) AS Packets FROM (
    SELECT 
        SUM(TotalBytes) AS TotalBytes, 
        SUM(TotalPackets) AS TotalPackets, 
        Port AS Port,        
        Protocol AS Protocol
    FROM #AppAggregate
    GROUP BY Port, Protocol
    HAVING (Port IS NOT NULL AND Protocol IS NOT NULL ) OR (Port IS NULL AND Protocol IS NULL )
    
) AS FlowStats
LEFT OUTER JOIN ServicePorts SP ON SP.Port = FlowStats.Port AND ((SP.TCP * 6 = FlowStats.Protocol) OR (SP.UDP * 17 = FlowStats.Protocol))
LEFT OUTER JOIN MultiPortApps MPA ON FlowStats.Port = MPA.AppID AND FlowStats.Port > 100000
GROUP BY 
CASE WHEN SP.Port IS NULL AND MPA.AppID IS NULL THEN cast(FlowStats.Port as varchar) ELSE dbo.BuildAppID(FlowStats.Port, SP.TCP, SP.UDP) END, 
CASE WHEN FlowStats.Port IS NOT NULL THEN CASE WHEN SP.ServiceName IS NULL THEN 
			CASE WHEN MPA.AppName IS NULL THEN 'Port ' + cast(FlowStats.Port as varchar) ELSE MPA.AppName END ELSE SP.ServiceName END ELSE NULL END, 
FlowStats.Port,
CASE WHEN FlowStats.Port IS NOT NULL AND SP.TCP IS NULL AND MPA.TCP IS NULL THEN 1 ELSE CASE WHEN SP.TCP IS NULL THEN MPA.TCP ELSE SP.TCP END END,
CASE WHEN FlowStats.Port IS NOT NULL AND SP.UDP IS NULL AND MPA.UDP IS NULL THEN 1 ELSE CASE WHEN SP.UDP IS NULL THEN MPA.UDP ELSE SP.UDP END END
ORDER BY SUM(TotalBytes) DESC
";

        /// <summary>
        /// Collapses the per-direction rows from {0}. When {1} is 0, a port that matches no enabled
        /// ServicePorts row for its protocol and no enabled MultiPortApps ID becomes Port -1, while
        /// OriginalPort keeps the real number so the detail join can map flows back. For example,
        /// unmatched ports 5000 and 6000 become two rows with Port -1 and OriginalPorts 5000 and
        /// 6000. When {1} is 1, every port keeps its own number.
        /// </summary>
        private const string APP_AGGREGATE_OUTER_FILTER = @"
SELECT  CASE WHEN (SP.Port IS NULL AND MPA.AppID IS NULL AND 0={1}) THEN -1 ELSE FlowStats.Port END AS Port,
        FlowStats.Port as OriginalPort,
		Protocol AS Protocol,
		SUM(TotalBytes) AS TotalBytes,
		SUM(TotalPackets) AS TotalPackets
FROM (
    {0}
) AS FlowStats
LEFT OUTER JOIN ServicePorts SP ON SP.Port = FlowStats.Port  AND ((SP.TCP * 6 = FlowStats.Protocol) OR (SP.UDP * 17 = FlowStats.Protocol)) AND SP.Enabled=1
LEFT OUTER JOIN MultiPortApps MPA ON FlowStats.Port = MPA.AppID AND FlowStats.Port> 100000 AND MPA.Enabled = 1 
GROUP BY CASE WHEN (SP.Port IS NULL AND MPA.AppID IS NULL AND 0={1}) THEN -1 ELSE FlowStats.Port END, Protocol, FlowStats.Port
--ORDER BY SUM(TotalBytes) DESC 
";

        /// <summary>
        /// Totals for one direction. {4} is SourcePort or DestPort, {2} the period filter and {3}
        /// any extra unknown-port condition. Rows with port 0, or with a protocol other than 6 or
        /// 17, are skipped. {0} stays a literal placeholder for the data source.
        /// </summary>
        private const string APP_AGGREGATE_INNER = @"
    SELECT SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, {4} AS Port, Protocol
    FROM {0}
    {1}
    WHERE ({4} <> 0) AND (Protocol=6 OR Protocol=17) AND 
    {2}
    {3}    
    GROUP BY {4}, Protocol
";

        private const string APP_ASYNC_BATCH = @"
--DECLARE @AppAggregate TABLE
CREATE TABLE #AppAggregate
(
    Port int,
    OriginalPort int,
    Protocol int,
    TotalBytes bigint,
    TotalPackets bigint
)
CREATE INDEX PK_#AppAggregateOrig ON #AppAggregate ([OriginalPort])

DECLARE @TopApps TABLE
(
    AppID varchar(7),    
    ApplicationName varchar(50),
    Port int,
    TCP bit,
    UDP bit,
    Bytes bigint,
    Packets bigint
)

INSERT INTO #AppAggregate
{2}

INSERT INTO @TopApps
{0}

SELECT AppID, ApplicationName, SUM(Bytes) AS TotalBytes, SUM(Packets) AS TotalPackets,
(CASE WHEN (ISNULL(TCP,0)=1 AND ISNULL(UDP,0)=1) THEN 'TCP,UDP' WHEN ISNULL(TCP,0)=1 THEN 'TCP' WHEN ISNULL(UDP,0)=1 THEN 'UDP' END) AS ProtocolName
FROM @TopApps
GROUP BY AppID, ApplicationName, (CASE WHEN (ISNULL(TCP,0)=1 AND ISNULL(UDP,0)=1) THEN 'TCP,UDP' WHEN ISNULL(TCP,0)=1 THEN 'TCP' WHEN ISNULL(UDP,0)=1 THEN 'UDP' END)
ORDER BY TotalBytes DESC, AppID ASC

{1}

DROP TABLE #AppAggregate;
";

        /// <summary>
        /// Get application name by appID
        /// </summary>
        /// <param name="appID"></param>
        /// <returns></returns>
        public static string GetApplicationName(string appID)
        {
            // Returns the long form, which appends the ID to names found for single-port
            // applications.
            return GetApplicationName(appID, false);
        }

        /// <summary>
        /// Get application name by appID
        /// </summary>
        /// <param name="appID"></param>
        /// <param name="shortName"></param>
        /// <returns></returns>
        public static string GetApplicationName(string appID, bool shortName)
        {
            // Throws when the ID is not a port optionally followed by one dot-separated part.
            ApplicationID currentApp = new ApplicationID(appID);
            // Unmonitored-traffic IDs get a fixed label without running a query.
            if (currentApp.Port == ReportingDS.UNMONITORED_APP_VALUE)
            {
                return ReportingDS.UNMONITORED_TRAFFIC;
            }
            string query;
            // Ports above 100000 are looked up by MultiPortApps AppID; all others are looked up by
            // port and protocol flags.
            if (currentApp.Port > 100000)
            {
                query = string.Format(APP_GET_NAME_MP, currentApp.Port);
            }
            else
            {
                query = string.Format(APP_GET_NAME, currentApp.Port, Convert.ToInt32(currentApp.TCP), Convert.ToInt32(currentApp.UDP));
            }
            string name = (string)GetSingleParameter(query);
            if (!string.IsNullOrEmpty(name))
            {
                // For example, 80.T named http gives 'http (80.T)', or just 'http' when shortName
                // is set; multi-port names never get the suffix.
                if (!shortName && currentApp.Port <= 100000)
                {
                    return name + " (" + appID + ")";
                }                        
                return name;
            }
            // A null or empty lookup result falls back to text such as 'Application 80.T'.
            return "Application " + appID;
        }

        public static string GetProtocolMPA(string pAppName)
        {
            // Doubles each single quote so the name can sit inside the query's string literals
            // (a'b becomes a''b); a null name formats as empty text.
            string query = string.Format(APP_GET_PROTOCOL_MP, pAppName == null ? null : pAppName.Replace("'", "''"));
            string protocol = (string)GetSingleParameter(query);
            return protocol;
        }

        private static string BuildDetailQuery(FilterCollection filters, string parms, bool tx, bool rx, ArrayList ids)
        {
            string query;
            bool intervalTime = false;
            // filter1 and filter2 hold the same correlation join, or empty text when no join is
            // required.
            string filter1 = string.Format("{0}", filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty);
            string filter2 = filter1;
            if (FilterCollection.LoadByIntervals("TopXXApplications", filters.TurnOnProgressiveCharts))
            {
                string innerQuery;
                if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
                {
                    innerQuery = APP_DETAIL;
                }
                else
                {
                    intervalTime = true;
                    innerQuery = APP_DETAIL_INTERVAL_INNER;
                }
                StringBuilder sbAll = new StringBuilder();
                if (rx)
                {
                    // Receive block on SourcePort. "{0}" and "{{1}}" pass through, so the text
                    // handed to FormatQueryForRetentionExtended still holds literal {0} and {1}
                    // placeholders.
                    sbAll.AppendFormat(innerQuery,string.Format("'{0}'",filters.GetIntervalStartTime()),"{0}", string.Format("{0} {{1}}", filters.GetIntervalFilterSQL() + GetTopFilter(ids, true, false)), 
                        filter2, "SourcePort");

                    // UNION ALL is added only between two blocks; when neither rx nor tx is set,
                    // the builder stays empty.
                    if (tx)
                    {
                        sbAll.Append("\nUNION ALL\n");
                    }
                }
                if (tx)
                {
                    sbAll.AppendFormat(innerQuery, string.Format("'{0}'", filters.GetIntervalStartTime()), "{0}", string.Format("{0} {{1}}", filters.GetIntervalFilterSQL() + GetTopFilter(ids, false, true)), 
                        filter2, "DestPort");
                }

                string innerAll = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(sbAll.ToString(), filters);

                if (intervalTime)
                {
                    // Repeats the direction blocks for the previous interval, so the result
                    // carries two StartTime values per application.
                    StringBuilder sbPreviuosInterval = new StringBuilder();
                    if (rx)
                    {
                        sbPreviuosInterval.AppendFormat(innerQuery, string.Format("'{0}'", filters.GetPreviousIntervalStartTime()), "{0}",
                            string.Format("{0} {{1}}", filters.GetPreviousIntervalFilterSQL() + GetTopFilter(ids, true, false)), 
                            filter2, "SourcePort");

                        if (tx)
                        {
                            sbPreviuosInterval.Append("\nUNION ALL\n");
                        }

                    }
                    if (tx)
                    {
                        sbPreviuosInterval.AppendFormat(innerQuery, string.Format("'{0}'", filters.GetPreviousIntervalStartTime()), "{0}", string.Format("{0} {{1}}", filters.GetPreviousIntervalFilterSQL() + GetTopFilter(ids, false, true)), 
                            filter2, "DestPort");
                    }

                    string innerPreviuosInterval = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(sbPreviuosInterval.ToString(), filters);

                    innerAll = innerAll + " UNION ALL " + innerPreviuosInterval;
                }

                // The outer query re-sums across both intervals; its comment line shows the
                // current start time.
                query = string.Format(APP_DETAIL_INTERVAL_OUTER, innerAll, filters.GetIntervalStartTime());
            }
            else
            {
                // Bucket expression built from the period's sample minutes; no ids filter is
                // applied on this path.
                string fieldClause = string.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));

                StringBuilder sbAll = new StringBuilder();
                if (rx)
                {
                    sbAll.AppendFormat(APP_DETAIL_INNER, fieldClause, "{0}", string.Format("{0} {{1}}", filters.FilterSQL), 
                        filter2, "SourcePort");

                    if (tx)
                    {
                        sbAll.Append("\nUNION ALL\n");
                    }
                }
                if (tx)
                {                    
                    sbAll.AppendFormat(APP_DETAIL_INNER, fieldClause, "{0}", string.Format("{0} {{1}}", filters.FilterSQL), 
                        filter2, "DestPort");
                }

                string innerAll = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(sbAll.ToString(), filters);

                // Reuses the interval outer template; FilterID only fills its comment line.
                query = string.Format(APP_DETAIL_INTERVAL_OUTER, innerAll, filters.FilterID);
            }
            return query;
        }

        private static string BuildTopApplicationsQuery(int count, FilterCollection filters)
        {
            // With absolute percentages the ranking adds a ROLLUP total row, so TOP is raised by
            // one to keep count applications plus that total; for example, count 10 gives TOP 11.
            bool include_others = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute;
            string query;
            // Before the last interval, every application is returned with no TOP limit.
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                query = string.Format(APP_TOP_OUTER, filters.FilterID);
            }
            else
            {
                string rollupClause = include_others ? " WITH ROLLUP " : string.Empty;
                query = string.Format(APP_TOP_OUTER_FIRST_TIME, filters.FilterID, include_others ? count + 1 : count, rollupClause);
            }
            return query;
        }

        private static string BuildAsyncBatch(int count, FilterCollection filters, bool includeAreaChartData, bool tx, bool rx, ArrayList ids)
        {
            // Before the last interval, only the detail query is returned, and neither temp table
            // is built or filled.
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                return BuildDetailQuery(filters, string.Empty, tx, rx, ids);
            }

            string topqry = BuildTopApplicationsQuery(count, filters);

            string aggregateqry = BuildAggregateQuery(filters, tx, rx);

            string name = "SELECT Port FROM @TopApps";
            string detailqry = BuildDetailQuery(filters, name, tx, rx, ids);

            // Arguments follow APP_ASYNC_BATCH: {0} is the ranking, {1} the detail query and {2}
            // the aggregate query.
            return string.Format(APP_ASYNC_BATCH, topqry, detailqry, aggregateqry);
        }

        private static string BuildAggregateQuery(FilterCollection filters, bool tx, bool rx)
        {
            string condition;

            // With interval loading, the last interval aggregates over the full filter and earlier
            // intervals use only the current interval's filter.
            if (FilterCollection.LoadByIntervals("TopXXApplications", filters.TurnOnProgressiveCharts))
            {
                condition = filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount ? string.Format("{0} {{1}}", filters.FilterSQL) :
                    string.Format("{0} {{1}}", filters.GetIntervalFilterSQL());

            }
            else
            {
                condition = string.Format("{0} {{1}}", filters.FilterSQL);
            }
            string join = string.Format("{0}", filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty);
            // Takes the first application filter in the collection, if any; it decides both the
            // unknown-port conditions and the -1 folding flag below.
            INetflowApplicationFilter appFilter = filters.ToList().Find(p => p is INetflowApplicationFilter) as INetflowApplicationFilter;

            string condition1 = "";
            string condition2 = "";
            // For a non-exclusive filter that asks for unknown applications, each direction keeps
            // only ports absent from the enabled ServicePorts and MultiPortApps tables. When both
            // directions are read, the DestPort block also drops rows whose SourcePort is 0.
            if (appFilter != null && !appFilter.IsExclusive)
                if (appFilter.ExistUnknownApplication)
                {
                    condition1 = " AND SourcePort NOT IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) ";
                    condition2 = " AND DestPort NOT IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) ";
                    if (rx)
                        if (tx)
                            condition2 += " AND SourcePort<>0 ";
                }


            StringBuilder sbAll = new StringBuilder();
            // Receive totals use SourcePort with condition1; transmit totals use DestPort with
            // condition2.
            if (rx)
            {
                sbAll.AppendFormat(APP_AGGREGATE_INNER, "{0}", join, condition, condition1, "SourcePort");
                if (tx)
                {
                    sbAll.Append("\nUNION ALL\n");
                }
            }
            if (tx)
            {
                sbAll.AppendFormat(APP_AGGREGATE_INNER, "{0}", join, condition, condition2, "DestPort");
            }

            // The second argument is "1" only when an application filter asks for unknown
            // applications, which keeps unmatched ports separate instead of folding them into -1.
            return string.Format(APP_AGGREGATE_OUTER_FILTER, TimePeriodSettingsHelper.FormatQueryForRetentionExtended(sbAll.ToString(), filters),
                appFilter != null ? Convert.ToInt32(appFilter.ExistUnknownApplication).ToString() : "0");
        }

        protected override string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx)
        {            
            // Passes an empty id list, so GetTopFilter adds no application condition.
            return BuildAsyncBatch(count, filters, false, tx, rx, new ArrayList());
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx)
        {
            return BuildAsyncBatch(count, filters, true, tx, rx, new ArrayList());
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, ArrayList ids)
        {
            // ids restricts the interval-path detail blocks to the listed application IDs.
            return BuildAsyncBatch(count, filters, true, tx, rx, ids);
        }

        /// <summary>
        /// Builds an application-filter clause from ids. For example, ids 53.U and 80 give the spec
        /// A:53.U,80 (trailing comma removed), and the result is " AND " plus that filter's SQL for
        /// the given direction flags. An empty list gives empty text, and each entry is converted
        /// with ToString, so a null entry throws.
        /// </summary>
        private static string GetTopFilter(ArrayList ids, bool tx, bool rx)
        {
            if (ids.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("A:");
                foreach (Object key in ids)
                {
                    sb.Append(key.ToString());
                    sb.Append(",");
                }
                sb.Remove(sb.Length - 1, 1);
                ApplicationFilter filter = new ApplicationFilter(sb.ToString());

                string res = " AND " + filter.FilterSQL(tx, rx);

                return res;
            }
            else
            {
                return string.Empty;
            }
        }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopApps;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.AppDetail;
        }

        protected override IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context)
        {
            // Wraps each executed command in AsyncTopAppsResult, whose table choices match this
            // class.
            return new AsyncTopAppsResult(conn, cmd, result, context); ;
        }        
    }

    /// <summary>
    /// Asynchronous-result counterpart of ApplicationsDAL that points its top and detail tables at
    /// TopApps and AppDetail.
    /// </summary>
    public class AsyncTopAppsResult : AsyncNTABase
    {
        public AsyncTopAppsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res) :
            base(conn, cmd, res)
        {
        }

        public AsyncTopAppsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context) :
            base(conn, cmd, res, context)
        {
        }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopApps;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.AppDetail;
        }
    }

    /// <summary>
    /// Application ID structure
    /// </summary>
    public class ApplicationID
    {
        /// <summary>
        /// Holds the ID text as given; the parsed fields below are fixed at construction.
        /// </summary>
        private readonly string _appID;
        private readonly int _port;
        private readonly bool _tcp;
        private readonly bool _udp;

        /// <summary>
        /// Parses "port" or "port.suffix": 443 sets both flags, 443.T sets only TCP, 443.U sets
        /// only UDP, and any other suffix leaves both false. More than one dot throws
        /// ArgumentException, a non-numeric port throws from Convert.ToInt32, and a null ID throws
        /// on Split.
        /// </summary>
        public ApplicationID(string appID)
        {
            _appID = appID;
            // Parsing app ID
            string[] strs = _appID.Split('.');
            if (strs.Length != 1 && strs.Length != 2)
            {
                throw new ArgumentException(@"Incorrect ApplicationID");
            }
            _port = Convert.ToInt32(strs[0]);
            if (strs.Length == 1)
            {
                _tcp = true;
                _udp = true;
                return;
            }
            _tcp = (strs[1] == "T");
            _udp = (strs[1] == "U");            
        }

        public string AppID
        {
            get
            {
                return _appID;
            }
        }

        public int Port
        {
            get
            {
                return _port;
            }
        }

        public bool TCP
        {
            get
            {
                return _tcp;
            }
        }

        public bool UDP
        {
            get
            {
                return _udp;
            }
        }
    }
}
