/*
 * Builds SQL for the unique visitors report, which counts distinct source addresses instead of
 * traffic volume. The top script runs the same cursor loop over data tables, inserting one row per
 * source address per table into a temp table. It then counts distinct addresses overall and, when
 * topKey is set, per node and per node and interface. The detail script counts addresses per time
 * bucket, and SqlTemplates finalizes both scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Strings;
using log4net;
using ValteMex.Logging;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    public class UniqueVisitorsDAL : ReportingDALBase
    {
        /// <summary>
        /// Resource text used as the Caption of every result row.
        /// </summary>
        private string VisitorsCaption
        {
            get { return Resources.UniqueVisitors_VisitorsCaption; }
        }

        private string BuildUnifiedQuery(IFilterCollection filters, int topCount, bool isAbsolute, string topKey)
        {
            var fullQuery = new StringBuilder();
            fullQuery.Append(@"-- Top query for Unique Visitors");

            var innerQuery = string.Empty;
            // Each direction selects distinct SourceIPSort values, with InterfaceIDRx or
            // InterfaceIDTx as InterfaceID. When both directions are set, they are joined with
            // UNION ALL.
            if(filters.Ingress)
            {
                innerQuery = String.Format(@"
        SELECT
               DISTINCT(SourceIPSort),
               [DTTOPXXINTERFACENODESELECT]
               1 as Dummy
            
		FROM
		(
			 {0}
		) TopXXTable
        [DTJOIN]
        WHERE (1=1) [JOINFILTERS]
", String.Format(@"
            SELECT 
                {0} AS InterfaceID,
				*
			FROM 
				 ' + @TableName + @WithNoLock + '
            WHERE [FLOWFILTERS] 
", "InterfaceIDRx"));
            }
            if(filters.Egress)
            {
                if(filters.Ingress)
                {
                    innerQuery = innerQuery + @"
        UNION ALL" + Environment.NewLine;
                }
                innerQuery += String.Format(@"
        SELECT
               DISTINCT(SourceIPSort),
               [DTTOPXXINTERFACENODESELECT]
               1 as Dummy
            
		FROM
		(
			 {0}
		) TopXXTable
        [DTJOIN]
        WHERE (1=1) [JOINFILTERS]
", String.Format(@"
            SELECT 
                {0} AS InterfaceID,
				*
			FROM 
				 ' + @TableName + @WithNoLock + '
            WHERE [FLOWFILTERS] 
", "InterfaceIDTx"));
            }

            // The outer select groups by address, giving one row with TotalBytes 1 per address per
            // table. GetTopQueryOuterSelect gets the template and topKey; the {0} left in its
            // result takes the inner query, and the text is appended to @cmd.
            string resultQuery = String.Format(SqlTemplates.GetTopQueryOuterSelect(@"
SET @cmd = @cmd + '
    SELECT
        SourceIPSort AS Caption,
        [DTINTERFACENODESELECT]
        1 AS TotalBytes
    FROM
    (
       {0}
    ) AS A
    GROUP BY SourceIPSort [DTINTERFACENODEGROUP]
';", topKey), innerQuery);

            // Caption holds the source address, so the same address from several tables or
            // directions yields several rows.
            fullQuery.Append(
            @"
--Temp tables creation
-- Aggregate table
CREATE TABLE #TopUniqueVisitorspre
(
    Caption varchar(MAX),    
    InterfaceID int NULL,
    NodeID int NULL,
    TotalBytes bigint NOT NULL
)
");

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

            fullQuery.Replace("[DTDUMPINGTABLE]", "#TopUniqueVisitorspre");

            fullQuery.Replace("[DTDUMPINGCOMMAND]", resultQuery);

            // COUNT(DISTINCT Caption) collapses those duplicates, so an address seen in three
            // tables counts once. The per-node and per-interface rows are added only when topKey
            // is non-empty, and WHERE TotalBytes > 0 drops groups with no addresses. All three {0}
            // slots take VisitorsCaption.
            fullQuery.AppendFormat(
                @"
-- Select From Aggregate and Join
SELECT * FROM
(" + Environment.NewLine +
                        @"	SELECT --All Unique visitors
		N'{0}' AS Caption,
		NULL AS NodeID,
		NULL AS InterfaceID,
		CONVERT(bigint, COUNT(DISTINCT(Caption))) AS TotalBytes,
		0 AS TotalPackets
	FROM #TopUniqueVisitorspre AS FlowStats" + Environment.NewLine +

                        (String.IsNullOrEmpty(topKey) ? string.Empty :
                        @"
    UNION ALL
	
	SELECT -- Unique vistors per Node
		N'{0}' AS Caption,
		NodeID,
		NULL AS InterfaceID,
		CONVERT(bigint, COUNT(DISTINCT(Caption))) AS TotalBytes,
		0 AS TotalPackets
	FROM #TopUniqueVisitorspre AS FlowStats
	GROUP BY NodeID
	
	UNION ALL
	
	SELECT -- Unique vistors per Node and Interface
		N'{0}' AS Caption,
		NodeID,
		InterfaceID,
		CONVERT(bigint, COUNT(DISTINCT(Caption))) AS TotalBytes,
		0 AS TotalPackets
	FROM #TopUniqueVisitorspre AS FlowStats
	GROUP BY NodeID, InterfaceID
")

                        + Environment.NewLine +
                        @") AS A
WHERE TotalBytes > 0
ORDER BY Caption, TotalBytes DESC, NodeID, InterfaceID
",
                        VisitorsCaption);

            fullQuery.Append(@"
DROP TABLE #TopUniqueVisitorspre");

            return SqlTemplates.FinalizeUnifiedQuery(fullQuery.ToString(), filters, topCount, isAbsolute, topKey);
        }

        /// <summary>
        /// The inner select groups by time bucket and address, so COUNT(DISTINCT) yields 1 per
        /// address per bucket. The template sums per Caption and StartTime, then per StartTime, so
        /// three addresses in one bucket give 3, labelled with VisitorsCaption.
        /// </summary>
        private string BuildUniqueVisitorsDetailQuery(IFilterCollection filters, ArrayList ids, bool absolute)
        {
            string queryString = @"
-- Unique Visitors Detail Report
-- [DTFILTERSID]

[INNERQUERY]

SELECT N'" + VisitorsCaption + @"' as Caption, StartTime, SUM(TotalBytes) AS TotalBytes FROM
(
    SELECT Caption, StartTime, SUM(TotalBytes) AS TotalBytes FROM 
        [DTDUMPEDTABLE]
    AS FlowStats
    GROUP BY StartTime, Caption
    HAVING StartTime IS NOT NULL
) AS A
GROUP BY StartTime
ORDER BY StartTime, Caption

[DTDETAILDUMPTEARDOWN]
";

            string innerSelect = @"
    SELECT SourceIPSort AS Caption, [DTFIELD] AS StartTime, COUNT(DISTINCT(SourceIPSort)) AS TotalBytes
    FROM [DTDATA]
    [DTJOIN]
    WHERE (1=1) [JOINFILTERS]
    GROUP BY [DTFIELDGROUPING], SourceIPSort
";

            string top = GetTopFilter(ids);


            // Uses the parameterless inner data select.
            innerSelect = innerSelect.Replace("[DTDATA]", SqlTemplates.GetDetailInnerTopXxSelect());

            string returnQuery = SqlTemplates.FinalizeDetailQuery(String.Format(innerSelect, top), queryString, "Caption varchar(MAX)", filters);

            return returnQuery;
        }

        /// <summary>
        /// tx, rx and customArguments are ignored; direction comes from filters.Ingress and
        /// filters.Egress.
        /// </summary>
        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, Dictionary<string, string> customArguments, bool isAbsolute, string topKey)
        {
            return BuildUnifiedQuery(filters, count, isAbsolute, topKey);
        }

        protected override string BuildDetailQuery(IFilterCollection filters, bool includeAbsolute, bool tx, bool rx, ArrayList ids, Dictionary<string, string> customArguments)
        {
            return BuildUniqueVisitorsDetailQuery(filters, ids, includeAbsolute);
        }

        /// <summary>
        /// Same comma join as in IPGroupsDAL: 3 and 7 give "3,7", and an empty list gives an empty
        /// string.
        /// </summary>
        private string GetTopFilter(ArrayList ids)
        {
            if (ids.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                foreach(object item in ids)
                {
                    builder.Append(item.ToString());
                    builder.Append(",");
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
