using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Reporting.Filters;
using ValteMex.Netflow.Reporting.Filters.SQL;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// Fills the [PLACEHOLDER] tokens the report builders leave. The flows are read table by table: the
    /// batch walks the detail and summary tables that swsp_NetFlowGetParametersForDALs picks for the
    /// period, nodes and interfaces, and runs the report's dynamic command (EXEC (@cmd)) on each,
    /// ' + @TableName + ' naming the table; filter text inside the command has its quotes doubled.
    /// 011 holds an older class of the same full name (only DT_FIELD); this one is ValteMex.Netflow.Reporting's.
    /// </summary>
    public static class SqlTemplates
    {
        /// <summary>
        /// StartTime cut to the sample interval of {0} minutes (1440/{0} buckets a day); the 5e-6 day keeps a
        /// time on a bucket edge in its bucket.
        /// </summary>
        public static string DT_FIELD = "CAST( (FLOOR( (CAST(StartTime AS float) + 5e-6) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ";

        /// <summary>{0} extra select items, {1} what follows the table (WHERE or a native join).</summary>
        private const string FlowsSelect = @"
            SELECT {0}'+@TableName+'.*
            FROM ' + @TableName + @WithNoLock + '
            {1}
";

        private const string TablesLoop = @"
DECLARE @Tables CURSOR;
DECLARE @TableName varchar(100)
DECLARE @NodeID varchar(100)
DECLARE @cmd varchar(max)
DECLARE @WithNoLock varchar(20)

EXEC dbo.swsp_NetFlowGetParametersForDALs
    @DateStart = '[DTSTARTTIME]',
    @DateEnd = '[DTENDTIME]',
    @Nodes = '[DTNODES]',
    @Interfaces = '[DTINTERFACES]',
    @Views = @Tables OUT

FETCH FROM @Tables INTO @TableName, @NodeID;
WHILE @@FETCH_STATUS = 0
BEGIN
    IF (@TableName='NetFlowSummary1' OR @TableName='NetFlowSummary2' OR @TableName='NetFlowSummary3')
      SET @WithNoLock = ' WITH (NOLOCK) '
    ELSE
      SET @WithNoLock = ''

    SET @cmd = 'INSERT INTO #DetailDump
{1}';

    EXEC (@cmd)

    FETCH FROM @Tables INTO @TableName, @NodeID;
END
CLOSE @Tables
DEALLOCATE @Tables
";

        /// <summary>{0} the key column, {1} the report's inner select.</summary>
        private const string DetailDump = @"
[FILTERSTEMPTABLESDECLARATION]

CREATE TABLE #DetailDump
(
    {0},
    StartTime datetime,
    TotalBytes bigint
)
" + TablesLoop + @"
[FILTERSTEMPTABLESDROP]
";

        /// <summary>
        /// The flows of one table for a top query, in a source half (the key is the sender, tx) and a
        /// destination half (the key is the receiver, rx) joined by UNION ALL; with both halves the
        /// destination half drops what the source half counted ([DTNATIVEDEDUPLICATION]).
        /// </summary>
        public static string GetTopInnerTopXxSelect(string template, bool rx, bool tx)
        {
            var halves = new List<string>();
            if (tx || !rx)
                halves.Add(template.Replace("[DTDIRECTIONCOLUMNS]", "''Source'' AS GroupSide,").Replace("[DTNATIVEJOIN]", "[DTNATIVESOURCEJOIN]"));
            if (rx || !tx)
                halves.Add(template.Replace("[DTDIRECTIONCOLUMNS]", "''Destination'' AS GroupSide,")
                    .Replace("[DTNATIVEJOIN]", "[DTNATIVEDESTJOIN]" + (halves.Count > 0 ? "\n[DTNATIVEDEDUPLICATION]" : string.Empty)));
            return string.Join("\n            UNION ALL\n", halves);
        }

        /// <summary>Puts the one-item condition in place: joiner ("WHERE", " AND") and topWhere, or nothing.</summary>
        public static string GetTopQueryOuterSelect(string template, string topWhere, string joiner = "WHERE")
        {
            return template.Replace("[DTTOPKEYWHERE]", string.IsNullOrEmpty(topWhere) ? string.Empty : joiner + " " + topWhere);
        }

        /// <summary>The filtered flows of one table as the derived table TopXXTable ([DTDATA]).</summary>
        public static string GetDetailInnerTopXxSelect()
        {
            return GetDetailInnerTopXxSelect(true, true, false, string.Empty);
        }

        /// <summary>nativeJoin: the source and destination halves for the report's own join, as in a top query.</summary>
        public static string GetDetailInnerTopXxSelect(bool rx, bool tx, bool nativeJoin, string extraSelect)
        {
            string flows = string.Format(FlowsSelect, extraSelect, nativeJoin ? "[DTNATIVEJOIN]" : "WHERE [FLOWFILTERS]");
            return "(" + (nativeJoin ? GetTopInnerTopXxSelect(flows, rx, tx) : flows) + "    ) TopXXTable";
        }

        /// <summary>
        /// A top batch: count items ([DTCOUNT], -1 all); isAbsolute adds the total of all items
        /// ([DTROLLUP], one more row in [DTCOUNT]; the [DTABSOLUTEUNION] block, left out otherwise); a topKey breaks the item down by
        /// node and interface ([DT(TOPXX)INTERFACENODE*], [DTWITHROLLUP]).
        /// </summary>
        public static string FinalizeUnifiedQuery(string sql, IFilterCollection filters, int topCount, bool isAbsolute, string topKey, NativeFilterInfo nativeFilterInfo = null)
        {
            bool byInterface = !string.IsNullOrEmpty(topKey);
            int start = sql.IndexOf("[DTABSOLUTEUNION]"), end = sql.IndexOf("[DTABSOLUTEUNIONEND]");
            if (start >= 0 && end > start)
                sql = isAbsolute ? sql.Replace("[DTABSOLUTEUNIONEND]", string.Empty).Replace("[DTABSOLUTEUNION]", string.Empty)
                    : sql.Remove(start, end + "[DTABSOLUTEUNIONEND]".Length - start);
            sql = sql.Replace("[DTCOUNT]", topCount < 0 ? "100 PERCENT" : (isAbsolute ? topCount + 1 : topCount).ToString(CultureInfo.InvariantCulture))
                .Replace("[DTROLLUP]", isAbsolute ? "WITH ROLLUP" : string.Empty)
                .Replace("[DTWITHROLLUP]", byInterface ? "WITH ROLLUP" : string.Empty)
                .Replace("[DTINTERFACENODESELECT]", byInterface ? "InterfaceID, NodeID," : "NULL AS InterfaceID, NULL AS NodeID,")
                .Replace("[DTINTERFACENODEGROUP]", byInterface ? ", InterfaceID, NodeID" : string.Empty)
                .Replace("[DTTOPXXINTERFACENODESELECT]", byInterface ? "TopXXTable.InterfaceID AS InterfaceID, NodeInterfaces.NodeID AS NodeID," : string.Empty)
                .Replace("[DTTOPXXINTERFACENODEGROUP]", byInterface ? ", TopXXTable.InterfaceID, NodeInterfaces.NodeID" : string.Empty);
            var source = filters.NetflowSource as INetflowInterfaceFilter;
            return Finalize(sql, filters, nativeFilterInfo,
                byInterface ? "\n    LEFT JOIN Interfaces AS NodeInterfaces ON NodeInterfaces.InterfaceID = TopXXTable.InterfaceID" : string.Empty,
                source != null ? " AND TopXXTable.InterfaceID = " + source.InterfaceID : string.Empty);
        }

        /// <summary>
        /// A detail batch: the inner select runs on each table into #DetailDump (keyColumn, StartTime,
        /// TotalBytes), which the outer template reads ([INNERQUERY], [DTDUMPEDTABLE], [DTDETAILDUMPTEARDOWN]).
        /// </summary>
        public static string FinalizeDetailQuery(string innerQuery, string outerTemplate, string keyColumnDeclaration, IFilterCollection filters, NativeFilterInfo nativeFilterInfo = null)
        {
            string sql = outerTemplate.Replace("[INNERQUERY]", string.Format(DetailDump, keyColumnDeclaration, innerQuery))
                .Replace("[DTDUMPEDTABLE]", "#DetailDump")
                .Replace("[DTDETAILDUMPTEARDOWN]", "DROP TABLE #DetailDump");
            return Finalize(sql, filters, nativeFilterInfo, string.Empty, string.Empty);
        }

        /// <summary>
        /// Creates #NetflowSources, the enabled flow sources the account may see (accountLimitation: a
        /// condition on NetFlowSources ns, null for none), for the query and drops it after.
        /// </summary>
        public static string AppendLimitations(string sql, string accountLimitation)
        {
            return "SELECT ns.InterfaceID INTO #NetflowSources FROM NetFlowSources ns WHERE ns.Enabled=1"
                + (string.IsNullOrEmpty(accountLimitation) ? string.Empty : " AND " + accountLimitation) + "\n"
                + sql + "\nDROP TABLE #NetflowSources\n";
        }

        /// <summary>
        /// The filter tokens. [FLOWFILTERS]: period, source (its interface side by the flow direction) and
        /// the filters on flow columns; [JOINFILTERS]: the filters on the correlation join [DTJOIN]; in a
        /// query with [DTFILTER_SRC]/[DTFILTER_DST] the sided filters go there instead, by side. The
        /// native filter goes only to [DTNATIVEFILTER] and the temporary tables.
        /// </summary>
        private static string Finalize(string sql, IFilterCollection filters, NativeFilterInfo nativeFilterInfo, string extraJoin, string extraJoinWhere)
        {
            var flow = new List<string> { FilterSqlBuilder.GetSqlWhere(filters.PeriodFilter) };
            var source = filters.NetflowSource;
            if (source != null)
                flow.Add(!(source is INetflowInterfaceFilter) || (filters.Ingress && filters.Egress) ? FilterSqlBuilder.GetSqlWhere(source)
                    : filters.Ingress ? FilterSqlBuilder.GetSqlWhereRx(source) : FilterSqlBuilder.GetSqlWhereTx(source));
            var joinWhere = new List<string>();
            var tx = new List<string>();
            var rx = new List<string>();
            var joins = new List<string>();
            var declarations = new List<string>();
            var drops = new List<string>();
            bool sided = sql.Contains("[DTFILTER_SRC]") || sql.Contains("[DTFILTER_DST]");
            string nativeWhere = string.Empty;
            foreach (INetflowFilter filter in filters)
            {
                declarations.Add(FilterSqlBuilder.GetSqlTempTableDeclaration(filter, nativeFilterInfo));
                drops.Add(FilterSqlBuilder.GetSqlTempTableDrop(filter, nativeFilterInfo));
                joins.Add(FilterSqlBuilder.GetSqlJoin(filter));
                if (nativeFilterInfo != null && filter.GetType() == nativeFilterInfo.NativeFilterType)
                    nativeWhere = FilterSqlBuilder.GetSqlWhere(filter, nativeFilterInfo);
                else if (sided && FilterSqlBuilder.GetSqlWhereTx(filter).Length > 0)
                {
                    tx.Add(FilterSqlBuilder.GetSqlWhereTx(filter));
                    rx.Add(FilterSqlBuilder.GetSqlWhereRx(filter));
                }
                else
                    (filter.RequiresCorrelationJoin ? joinWhere : flow).Add(FilterSqlBuilder.GetSqlWhere(filter));
            }
            joins = joins.Where(j => j.Length > 0).Distinct().ToList();
            // Countries (IP2Country) and domains (resolved names) together: the combined correlation table.
            if (joins.Count > 1)
                joins = new List<string> { @"
    LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort
    LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort" };
            var node = source as NodeFilter;
            var period = filters.PeriodFilter;
            return sql
                .Replace("[FILTERSTEMPTABLESDECLARATION]", string.Join("\n", declarations.Where(d => d.Length > 0)))
                .Replace("[FILTERSTEMPTABLESDROP]", string.Join("\n", drops.Where(d => d.Length > 0)))
                .Replace("[DTSTARTTIME]", period.StartTime.ToString("s", CultureInfo.InvariantCulture))
                .Replace("[DTENDTIME]", period.EndTime.ToString("s", CultureInfo.InvariantCulture))
                .Replace("[DTNODES]", node != null ? node.NodeID.ToString(CultureInfo.InvariantCulture) : string.Empty)
                .Replace("[DTINTERFACES]", source is INetflowInterfaceFilter ? ((INetflowInterfaceFilter)source).InterfaceID.ToString(CultureInfo.InvariantCulture) : string.Empty)
                .Replace("[DTFILTERSID]", filters.FilterID)
                .Replace("[DTFIELDGROUPING]", "[DTFIELD]")
                .Replace("[DTFIELD]", string.Format(CultureInfo.InvariantCulture, DT_FIELD, filters.PeriodFilterDb().SampleMinutes))
                .Replace("[FLOWFILTERS]", Quoted(string.Join(" AND ", flow.Where(w => w.Trim().Length > 0))))
                .Replace("[JOINFILTERS]", Quoted(string.Concat(joinWhere.Select(w => " AND " + w))) + extraJoinWhere)
                .Replace("[DTJOIN]", Quoted(string.Concat(joins)) + extraJoin)
                .Replace("[DTFILTER_SRC]", Quoted(string.Concat(tx.Select(w => " AND " + w))))
                .Replace("[DTFILTER_DST]", Quoted(string.Concat(rx.Select(w => " AND " + w))))
                .Replace("[DTNATIVEFILTER]", Quoted(nativeWhere));
        }

        /// <summary>Text that goes inside the dynamic command's quotes.</summary>
        private static string Quoted(string sql)
        {
            return sql.Replace("'", "''");
        }
    }
}
