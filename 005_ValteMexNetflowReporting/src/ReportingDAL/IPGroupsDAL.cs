/*
 * Builds the SQL text for the IP address group reports: a top-N script that ranks groups by bytes,
 * and a time-bucketed detail script for chosen groups. Both paths call ApplyNativeFilter before
 * ApplyNativeJoin, because the filter clauses are appended after join markers that ApplyNativeJoin
 * replaces next; ApplyNativeJoin then fills the deduplication marker. The top script loops a
 * cursor over data tables, collects per-table group totals in one temp table, ranks them in a
 * second one and joins group names back in. SqlTemplates finalizes both scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using log4net;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Reporting.Filters;
using ValteMex.Netflow.Reporting.Filters.Exceptions;
using ValteMex.Netflow.Strings;
using ValteMex.Logging;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
	public class IPGroupsDAL : ReportingDALBase
	{

        /// <summary>
        /// Fetches a group's name with a single-value query on the numeric ID and casts the result
        /// to string.
        /// </summary>
        public static string GetIPAddressGroupName(long groupID)
        {
            return (string)ReportingDALBase.GetSingleParameter("SELECT IPAddressGroupName FROM IPAddressGroups WHERE IPAddressGroupID=" + groupID);
        }

        /// <summary>
        /// The returned text still holds bracketed markers such as [DTCOUNT] and [DTSTARTTIME]. It
        /// is passed with filters, topCount, isAbsolute and topKey to FinalizeUnifiedQuery.
        /// </summary>
        private string BuildUnifiedQuery(IFilterCollection filters, int topCount, bool tx, bool rx, bool isAbsolute, string topKey)
        {
            var fullQuery = new StringBuilder();
            fullQuery.Append(@"-- Top query for Top IP Groups");

            // This SQL ends up inside the quoted @cmd string, which is why the cursor's current
            // table is spliced in with ' + @TableName + @WithNoLock + '. Its {0}–{4} slots must
            // survive GetTopInnerTopXxSelect, because the text is formatted once per direction
            // below.
            var innerQuery = SqlTemplates.GetTopInnerTopXxSelect(@"
            SELECT 
                Groups.IPAddressGroupID AS GroupID,
				{0} AS InterfaceID,
				{1} AS TotalBytesIngress,
                {2} AS TotalBytesEgress,
                {3} AS TotalPacketsIngress,
                {4} AS TotalPacketsEgress,
                [DTDIRECTIONCOLUMNS]
				'+@TableName+'.*
			FROM 
				 ' + @TableName + @WithNoLock + '
            [DTNATIVEJOIN]
", rx, tx);

            // Only the first IPAddressGroupFilter is used. With none, the filter stays null, and
            // neither EXISTS clauses nor a deduplication restriction are added.
            IPAddressGroupFilter ipAddressGroupFilter = null;
            if(filters.Contains(typeof(IPAddressGroupFilter)))
            {
                ipAddressGroupFilter = filters.OfType<IPAddressGroupFilter>().First();
                bool isExclusive = ipAddressGroupFilter.IsExclusive;
                innerQuery = ApplyNativeFilter(innerQuery, isExclusive);
            }
            var innerQueryWithNativeJoins = ApplyNativeJoin(innerQuery, ipAddressGroupFilter);

            var innerQueryComponined = String.Empty;
            // Ingress reads InterfaceIDRx and fills the ingress byte and packet columns, with 0
            // for egress; egress mirrors this with InterfaceIDTx. With both directions set, the
            // two aggregates are joined by UNION ALL and summed by the outer select.
            if(filters.Ingress)
            {
                var ingress = String.Format(innerQueryWithNativeJoins, "InterfaceIDRx", "TotalBytes", "0", "TotalPackets", "0");
                innerQueryComponined = String.Format(@"
    SELECT
        TopXXTable.GroupID AS GroupID,
        [DTTOPXXINTERFACENODESELECT]
        SUM(TotalBytesIngress) AS TotalBytesIngress,
        SUM(TotalBytesEgress) AS TotalBytesEgress,
        SUM(TotalPacketsIngress) AS TotalPacketsIngress,
        SUM(TotalPacketsEgress) AS TotalPacketsEgress
    FROM
    (
        {0}
    ) TopXXTable

    [DTJOIN]
    WHERE
        (1=1) [JOINFILTERS]
    GROUP BY GroupID [DTTOPXXINTERFACENODEGROUP]
", ingress);
            }
            if(filters.Egress)
            {
                if(filters.Ingress)
                {
                    innerQueryComponined += Environment.NewLine + "UNION ALL" + Environment.NewLine;
                }
                var egress = String.Format(innerQueryWithNativeJoins, "InterfaceIDTx", "0", "TotalBytes", "0", "TotalPackets");
                innerQueryComponined += String.Format(@"
    SELECT
        TopXXTable.GroupID AS GroupID,
        [DTTOPXXINTERFACENODESELECT]
        SUM(TotalBytesIngress) AS TotalBytesIngress,
        SUM(TotalBytesEgress) AS TotalBytesEgress,
        SUM(TotalPacketsIngress) AS TotalPacketsIngress,
        SUM(TotalPacketsEgress) AS TotalPacketsEgress
    FROM
    (
        {0}
    ) TopXXTable

    [DTJOIN]
    WHERE
        (1=1) [JOINFILTERS]
    GROUP BY GroupID [DTTOPXXINTERFACENODEGROUP]
", egress);
            }

            var topInnerQuery = innerQueryComponined;

            long groupKey;
            // Narrows the outer aggregate to one group. An empty topKey adds nothing, "42" gives
            // (GroupID = 42), and a non-numeric key like "abc" gives (GroupID = NULL), which
            // matches no row because equality with NULL is never true.
            string topWhere = String.IsNullOrEmpty(topKey) ? string.Empty : String.Format("(GroupID = {0})", long.TryParse(topKey, out groupKey) ? groupKey.ToString() : "NULL");

            // GetTopQueryOuterSelect receives the template, which holds [DTTOPKEYWHERE], and
            // topWhere; the {0} left in its result takes the combined inner query. TotalBytes is
            // ingress plus egress bytes, and the text is appended to @cmd after the INSERT INTO
            // prefix.
            string resultQuery = String.Format(SqlTemplates.GetTopQueryOuterSelect(@"
SET @cmd = @cmd + '
    SELECT
        GroupID,
        [DTINTERFACENODESELECT]
        SUM(TotalBytesIngress + TotalBytesEgress) AS TotalBytes,
        SUM(TotalBytesIngress) AS TotalBytesIngress,
        SUM(TotalBytesEgress) AS TotalBytesEgress,
        SUM(TotalPacketsIngress) AS TotalPacketsIngress,
        SUM(TotalPacketsEgress) AS TotalPacketsEgress
    FROM
        (
            {0}
        ) AS A
    [DTTOPKEYWHERE]
    GROUP BY GroupID [DTINTERFACENODEGROUP]
';", topWhere), topInnerQuery);

            // #TopGroupIDspre gathers totals from every table, possibly several rows per group.
            // #GroupIDs keeps one ranked row per chosen group, with KeyRank as its byte sum.
            fullQuery.Append(
            @"
--Temp tables creation
-- Aggregate table
CREATE TABLE #TopGroupIDspre
(
    GroupID int NOT NULL,
    InterfaceID int NULL,
    NodeID int NULL,
    TotalBytes bigint NOT NULL,
    TotalBytesIngress bigint NOT NULL,
    TotalBytesEgress bigint NOT NULL,
    TotalPacketsIngress bigint NOT NULL,
    TotalPacketsEgress bigint NOT NULL
)

-- Count table
CREATE TABLE #GroupIDs
(
    GroupID int,
    KeyRank bigint NOT NULL,
    TotalBytesIngress bigint NOT NULL,
    TotalBytesEgress bigint NOT NULL,
    TotalPacketsIngress bigint NOT NULL,
    TotalPacketsEgress bigint NOT NULL
)
");

            // The stored procedure returns a cursor of table names with node IDs for the time
            // range, nodes and interfaces. Each pass sets NOLOCK for the three summary tables,
            // builds INSERT INTO plus the select and runs it with EXEC, so rows from all tables
            // accumulate in the dumping table before ranking.
            fullQuery.Append(@"
        [FILTERSTEMPTABLESDECLARATION]

--Declarations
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

    SET @cmd = 'INSERT INTO [DTDUMPINGTABLE]';

    [DTDUMPINGCOMMAND]

    EXEC (@cmd)
    
    FETCH FROM @Tables INTO @TableName, @NodeID;

END
CLOSE @Tables
DEALLOCATE @Tables

    [FILTERSTEMPTABLESDROP]
");

            // These replacements run after both blocks are appended, because the markers live in
            // the loop text; the inserted command brings markers of its own.
            fullQuery.Replace("[DTDUMPINGTABLE]", "#TopGroupIDspre");

            fullQuery.Replace("[DTDUMPINGCOMMAND]", resultQuery);

            // Ranks groups by summed bytes and keeps the top [DTCOUNT]. The text has no format
            // slots, so AppendFormat adds it as is. A row left here with a NULL GroupID is what
            // the absolute section reads as the total.
            fullQuery.AppendFormat(@"
INSERT INTO #GroupIDs
SELECT TOP [DTCOUNT] GroupID, SUM(TotalBytes) AS KeyRank,
    SUM(TotalBytesIngress) AS TotalBytesIngress, 
    SUM(TotalBytesEgress) AS TotalBytesEgress, 
    SUM(TotalPacketsIngress) AS TotalPacketsIngress, 
    SUM(TotalPacketsEgress) AS TotalPacketsEgress
FROM #TopGroupIDspre
GROUP BY GroupID [DTROLLUP]
ORDER BY SUM(TotalBytes) DESC
");

            // The optional block between [DTABSOLUTEUNION] and [DTABSOLUTEUNIONEND] emits that
            // total with NULL identifiers. The main select sums per group, node and interface for
            // ranked groups only, takes names from NetFlowIPGroups and drops rows with a NULL
            // group ID or name. Ordering by KeyRankForOrder keeps each group's rows together in
            // rank order.
            fullQuery.Append(@"
-- Select From Aggregate and Join

[DTABSOLUTEUNION]
SELECT
    NULL as GroupID,
    NULL AS GroupName,
    NULL AS NodeID,
	NULL AS InterfaceID,    
    KeysTable.KeyRank  AS TotalBytes,
    0 AS TotalPackets,
    KeysTable.TotalBytesIngress AS TotalBytesIngress, 
    KeysTable.TotalBytesEgress AS TotalBytesEgress, 
    KeysTable.TotalPacketsIngress AS TotalPacketsIngress, 
    KeysTable.TotalPacketsEgress AS TotalPacketsEgress,
	KeysTable.KeyRank AS KeyRankForOrder
FROM #GroupIDs KeysTable
WHERE GroupID IS NULL

UNION ALL
[DTABSOLUTEUNIONEND]

SELECT 
    FlowStats.GroupID, 
    IpGroups.Name AS GroupName,
    NodeID,
    InterfaceID,
    SUM(TotalBytes) AS TotalBytes,
    0 AS TotalPackets,
    SUM(FlowStats.TotalBytesIngress) AS TotalBytesIngress, 
    SUM(FlowStats.TotalBytesEgress) AS TotalBytesEgress, 
    SUM(FlowStats.TotalPacketsIngress) AS TotalPacketsIngress, 
    SUM(FlowStats.TotalPacketsEgress) AS TotalPacketsEgress,
    KeysTable.KeyRank AS KeyRankForOrder
FROM
    #TopGroupIDspre AS FlowStats
    INNER JOIN #GroupIDs AS KeysTable ON FlowStats.GroupID = KeysTable.GroupID
    INNER JOIN NetFlowIPGroups IpGroups ON FlowStats.GroupID = IpGroups.IPGroupID
GROUP BY
    KeysTable.KeyRank,
    FlowStats.GroupID,
    IpGroups.Name,
    NodeID,
    InterfaceID
    [DTWITHROLLUP]
HAVING
(
FlowStats.GroupID IS NOT NULL
AND IpGroups.Name IS NOT NULL
)
ORDER BY KeyRankForOrder DESC, NodeID, InterfaceID");

            fullQuery.Append(@"
DROP TABLE #TopGroupIDspre
DROP TABLE #GroupIDs");

            var groupsFilterInfo = new NativeFilterInfo("Groups", "Groups", typeof(IPAddressGroupFilter));
            return SqlTemplates.FinalizeUnifiedQuery(fullQuery.ToString(), filters, topCount, isAbsolute, topKey, groupsFilterInfo);
        }

        /// <summary>
        /// Builds the time-series script for the groups in ids: the inner select sums bytes per
        /// time bucket and group, and the outer template re-sums the dumped rows per group and
        /// StartTime.
        /// </summary>
        private string BuildIPGroupsDetailQuery(IFilterCollection filters, bool tx, bool rx, ArrayList ids, bool includeAbsolute)
        {
            // With includeAbsolute, WITH ROLLUP adds a per-bucket subtotal whose GroupID is NULL;
            // HAVING keeps those subtotals and the requested groups, and drops the grand total,
            // whose time field is NULL. Without it, WHERE limits rows to the requested groups
            // before grouping.
            string innerSelect = includeAbsolute
                                     ? @"
SELECT TopXXTable.GroupID AS GroupID, [DTFIELD] AS StartTime, SUM(TotalBytes) AS TotalBytes
    FROM [DTDATA]
    [DTJOIN]
    WHERE (1=1) [JOINFILTERS]
    GROUP BY [DTFIELDGROUPING], TopXXTable.GroupID WITH ROLLUP
    HAVING [DTFIELD] IS NOT NULL AND (TopXXTable.GroupID IS NULL OR TopXXTable.GroupID IN ({0}))
"
                                     : @"
SELECT TopXXTable.GroupID AS GroupID, [DTFIELD] AS StartTime, SUM(TotalBytes) AS TotalBytes
    FROM [DTDATA]
    [DTJOIN]
    WHERE (TopXXTable.GroupID IN ({0})) [JOINFILTERS]
    GROUP BY [DTFIELDGROUPING], TopXXTable.GroupID
";

            string top = GetTopFilter(ids);


            // For ids 3 and 7 the slot becomes IN (3,7). Formatting happens before the [DTDATA]
            // replacement, so only this template's own {0} is read as a format slot.
            innerSelect = String.Format(innerSelect, top);
            innerSelect = innerSelect.Replace("[DTDATA]", SqlTemplates.GetDetailInnerTopXxSelect(rx, tx, true, "Groups.IPAddressGroupID AS GroupID,"));

            // Same filter handling as the top query: only the first IPAddressGroupFilter is used,
            // and it is applied before the joins.
            IPAddressGroupFilter ipAddressGroupFilter = null;
            if(filters.Contains(typeof(IPAddressGroupFilter)))
            {
                ipAddressGroupFilter = filters.OfType<IPAddressGroupFilter>().First();
                bool isExclusive = ipAddressGroupFilter.IsExclusive;
                innerSelect = ApplyNativeFilter(innerSelect, isExclusive);
            }

            innerSelect = ApplyNativeJoin(innerSelect, ipAddressGroupFilter);

            var groupsFilterInfo = new NativeFilterInfo("Groups", "Groups", typeof(IPAddressGroupFilter));

            // "GroupID int" is the key column text handed to FinalizeDetailQuery along with the
            // outer template and the Groups filter info.
            string queryString = SqlTemplates.FinalizeDetailQuery(innerSelect,
                @"
-- IP Address Group Detail Report
-- [DTFILTERSID]

[INNERQUERY]

SELECT GroupID, StartTime, SUM(TotalBytes) AS TotalBytes FROM
    [DTDUMPEDTABLE]
AS FlowStats
GROUP BY GroupID, StartTime
ORDER BY StartTime

[DTDETAILDUMPTEARDOWN]
"
                , "GroupID int", filters, groupsFilterInfo);

            return queryString;
        }

        /// <summary>
        /// Replaces the source, destination and deduplication markers with joins on enabled
        /// IPAddressGroups ranges. If [FLOWFILTERS] is already present, as after ApplyNativeFilter,
        /// each join ends with WHERE (1=1) so the appended AND clauses chain onto it; otherwise the
        /// join adds WHERE [FLOWFILTERS] itself. With deduplication the destination join gets no
        /// WHERE, because the block after it supplies one.
        /// </summary>
        private string ApplyNativeJoin(string query, IPAddressGroupFilter ipAddressGroupFilter)
        {
            bool hasFlowFilter = query.Contains(@"[FLOWFILTERS]");
            bool hasDeduplication = query.Contains(@"[DTNATIVEDEDUPLICATION]");
            if(hasFlowFilter)
            {
                // The deduplication LEFT JOIN looks for the same group on the flow's source.
                // Keeping only rows where Groups2 is NULL drops destination matches already
                // counted by the source join, so a flow inside one group counts once.
                query = query
                    .Replace(@"[DTNATIVESOURCEJOIN]",
                    @"		--NATIVE SOURCE JOIN: joining with IP address groups information, without direction(source/destination) information
        INNER JOIN IPAddressGroups AS Groups ON ((Groups.Enabled=1) AND (SourceIPSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))
        WHERE (1=1)
")
                    .Replace(@"[DTNATIVEDESTJOIN]",
                    @"		--NATIVE DEST JOIN: joining with IP address groups information, without direction(source/destination) information
        INNER JOIN IPAddressGroups AS Groups ON ((Groups.Enabled=1) AND (DestIPSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))
" + (hasDeduplication ? String.Empty : "WHERE (1 = 1)")).Replace("[DTNATIVEDEDUPLICATION]", @"		--NATIVE DEDUPLICATION: filter out flows which were already included by source join
        LEFT JOIN IPAddressGroups AS Groups2 ON ((Groups2.Enabled=1) AND (SourceIPSort BETWEEN Groups2.IPRangeStart AND Groups2.IPRangeEnd) AND (Groups2.IPAddressGroupID = Groups.IPAddressGroupID)[NATIVEFILTERDEDUPLICATION])
        WHERE (Groups2.IPAddressGroupID IS NULL)");
            }
            else
            {
                query = query
                    .Replace(@"[DTNATIVESOURCEJOIN]",
                    @"		--NATIVE SOURCE JOIN: joining with IP address groups information, without direction(source/destination) information
        INNER JOIN IPAddressGroups AS Groups ON ((Groups.Enabled=1) AND (SourceIPSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))

        WHERE [FLOWFILTERS]
")
                    .Replace(@"[DTNATIVEDESTJOIN]",
                    @"		--NATIVE DEST JOIN: joining with IP address groups information, without direction(source/destination) information
        INNER JOIN IPAddressGroups AS Groups ON ((Groups.Enabled=1) AND (DestIPSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))

" + (hasDeduplication ? String.Empty : "WHERE [FLOWFILTERS]")).Replace("[DTNATIVEDEDUPLICATION]", @"		--NATIVE DEDUPLICATION: filter out flows which were already included by source join
        LEFT JOIN IPAddressGroups AS Groups2 ON ((Groups2.Enabled=1) AND (SourceIPSort BETWEEN Groups2.IPRangeStart AND Groups2.IPRangeEnd) AND (Groups2.IPAddressGroupID = Groups.IPAddressGroupID)[NATIVEFILTERDEDUPLICATION])
        
        WHERE (Groups2.IPAddressGroupID IS NULL) AND [FLOWFILTERS]");
            }

            // Must run after the joins are inserted, because this marker exists only inside the
            // deduplication text.
            query = ApplyNativeFilterDeduplication(query, ipAddressGroupFilter);

            return query;
        }

        /// <summary>
        /// For an inclusive filter on groups 3 and 7 the marker becomes " AND
        /// (Groups2.IPAddressGroupID IN (3,7))"; an exclusive filter gives NOT IN, and no filter
        /// removes the marker. Text without the marker is returned unchanged.
        /// </summary>
        private string ApplyNativeFilterDeduplication(string query, IPAddressGroupFilter ipAddressGroupFilter)
        {
            if(query.Contains("[NATIVEFILTERDEDUPLICATION]"))
            {
                string filterString = string.Empty;
                if (ipAddressGroupFilter != null)
                {
                    string not = ipAddressGroupFilter.IsExclusive ? "NOT " : string.Empty;
                    var groupsString = GetTopFilter(ipAddressGroupFilter.Groups);
                    filterString = String.Format(" AND (Groups2.IPAddressGroupID {0}IN ({1}))", not, groupsString);
                }
                query = query.Replace("[NATIVEFILTERDEDUPLICATION]", filterString);
            }
            return query;
        }

        /// <summary>
        /// Appends EXISTS tests after the join markers and keeps the markers, so ApplyNativeJoin
        /// can still replace them. The source-join test checks the flow's destination against
        /// enabled groups, and the other checks its source; isExclusive turns both into NOT EXISTS.
        /// With deduplication, the second test follows that marker instead of the destination join.
        /// [DTNATIVEFILTER] and [FLOWFILTERS] stay for later substitution.
        /// </summary>
        private string ApplyNativeFilter(string query, bool isExclusive)
        {
            var not = isExclusive ? "NOT " : string.Empty;
            if(query.Contains("[DTNATIVEDEDUPLICATION]"))
            {
                query = query.Replace("[DTNATIVESOURCEJOIN]", string.Format(@"[DTNATIVESOURCEJOIN]
                --NATIVE WHERE SOURCE FILTER
                AND (({0}EXISTS (SELECT * FROM IPAddressGroups WHERE (Enabled=1) AND (DestIPSort BETWEEN IPRangeStart AND IPRangeEnd) AND [DTNATIVEFILTER]) AND [FLOWFILTERS]", not));
                query = query.Replace("[DTNATIVEDEDUPLICATION]", string.Format(@"[DTNATIVEDEDUPLICATION] AND (({0}EXISTS (SELECT * FROM IPAddressGroups WHERE (Enabled=1) AND (SourceIPSort BETWEEN IPRangeStart AND IPRangeEnd) AND [DTNATIVEFILTER]) AND [FLOWFILTERS]", not));
            }
            else
            {
                query = query.Replace("[DTNATIVESOURCEJOIN]", string.Format(@"[DTNATIVESOURCEJOIN]
                --NATIVE WHERE SOURCE FILTER
                AND (({0}EXISTS (SELECT * FROM IPAddressGroups WHERE (Enabled=1) AND (DestIPSort BETWEEN IPRangeStart AND IPRangeEnd) AND [DTNATIVEFILTER]) AND [FLOWFILTERS]", not));
                query = query.Replace("[DTNATIVEDESTJOIN]", string.Format(@"[DTNATIVEDESTJOIN]
                --NATIVE WHERE DESTINATION FILTER
                AND (({0}EXISTS (SELECT * FROM IPAddressGroups WHERE (Enabled=1) AND (SourceIPSort BETWEEN IPRangeStart AND IPRangeEnd) AND [DTNATIVEFILTER]) AND [FLOWFILTERS]", not));
            }
            return query;
        }

        protected override string BuildDetailQuery(IFilterCollection filters, bool includeAbsolute, bool tx, bool rx, ArrayList ids, Dictionary<string, string> customArguments)
        {
            return BuildIPGroupsDetailQuery(filters, tx, rx, ids, includeAbsolute);
        }

        /// <summary>
        /// customArguments is ignored. tx and rx reach the inner template, while the ingress and
        /// egress branches follow filters.Ingress and filters.Egress.
        /// </summary>
        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, Dictionary<string, string> customArguments, bool isAbsolute, string topKey)
        {
            return BuildUnifiedQuery(filters, count, tx, rx, isAbsolute, topKey);
        }

        /// <summary>
        /// Joins the items' ToString values with commas, so 3 and 7 give "3,7"; an empty list gives
        /// an empty string.
        /// </summary>
        private string GetTopFilter(IList ids)
        {
            if (ids.Count > 0)
            {
                var builder = new StringBuilder();
                foreach(var item in ids)
                {
                    builder.AppendFormat("{0},", item.ToString());
                }
                return builder.ToString().TrimEnd(new char[] { ',' });
            }
            else
            {
                return String.Empty;
            }
        }
	}
}
