/*
 * Finds applications whose port or name matches a LIKE pattern and lists the nodes and interfaces
 * whose flows carry them. A batch is built in three fixed steps: the matching applications go into
 * #Applications, then either the per-interface port table or a walk over the period's flow tables
 * reads them, then #Applications is dropped. The field picks the columns the pattern is matched
 * against. Validation and querying share BuildApplicationsQuery, so both reject the same input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using ValteMex.Internationalization.Exceptions;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Reporting.Filters.SQL;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// The SearchApplications action: applications whose port ("Port") or name ("AppName") is LIKE the
    /// search string (SQL wildcards), with the nodes and interfaces whose flows carry them. The search
    /// string, the limit and the period bounds go as parameters.
    /// </summary>
    internal class SearchApplicationsActionDAL
    {
        /// <summary>
        /// Accepts only digits and the LIKE wildcard and range characters, so 8_ or [1-9]% passes
        /// while letters or spaces fail.
        /// </summary>
        private static readonly Regex PortRegex = new Regex(@"^[0-9%_\[\]\-^]+$", RegexOptions.Compiled);

        /// <summary>
        /// The matching applications (single ports of ServicePorts and multi-port applications, the
        /// latter keyed by their AppID) into #Applications. {0} is the ServicePorts column, {1} the
        /// multi-port column.
        /// </summary>
        private const string ApplicationsQuery = @"SET NOCOUNT ON;
CREATE TABLE #Applications (
    AppPort int NOT NULL,
    AppID varchar(10) NOT NULL,
    ServiceName varchar(50) NOT NULL,
    TCP bit NOT NULL,
    PRIMARY KEY CLUSTERED (AppID, AppPort));

INSERT INTO #Applications
SELECT TOP (@MaxResults) * FROM
    (SELECT TOP (@MaxResults) Port, dbo.BuildAppID(Port, TCP, UDP) as AppID, ServiceName, TCP
    FROM ServicePorts
    WHERE {0} LIKE @SearchStr
UNION ALL
    SELECT DISTINCT TOP (@MaxResults) MPA.AppID, convert(varchar(10), MPA.AppID) as AppPort, MPA.AppName as ServiceName, MPA.TCP
    FROM MultiPortApps MPA
    JOIN ConstituentPorts CP on CP.AppID = MPA.AppID
    WHERE {1} LIKE @SearchStr) t1
";

        /// <summary>Fast: the ports seen per interface (NetFlowSearchByPort).</summary>
        private const string ByPortQuery = @"
SELECT AppID, a.Port,
    CASE WHEN a.Port > 100000 THEN b.ServiceName ELSE b.ServiceName + ' - Port (' + convert(varchar(10), a.Port) + ')' END AS ServiceName,
    TCP, n.Caption NodeCaption, i.Caption InterfaceCaption, n.NodeID, i.InterfaceID
FROM NetFlowSearchByPort a, #Applications b, Interfaces i, Nodes n, NetFlowSources ns
WHERE a.Port = b.AppPort AND a.InterfaceID = i.InterfaceID AND i.NodeID = n.NodeID AND i.InterfaceID = ns.InterfaceID And ns.Enabled=1
ORDER BY ServiceName, TCP, NodeCaption, InterfaceCaption
";

        /// <summary>Slow: the flows of the period, table by table; {0} the period condition (quotes doubled).</summary>
        private const string ByFlowsQuery = @"
CREATE TABLE #TemporaryResults (AppPort int, InterfaceIDRx int, InterfaceIDTx int);

DECLARE @IntervalStart int
DECLARE @IntervalEnd int
DECLARE @Tables CURSOR
DECLARE @TableName varchar(100)
DECLARE @NodeID varchar(100)
DECLARE @cmd varchar(MAX)

EXEC swsp_NetFlowGetParametersForTopXX
    @DateStart = @DateStart,
    @DateEnd = @DateEnd,
    @IntervalStart = @IntervalStart OUT,
    @IntervalEnd = @IntervalEnd OUT,
    @Views = @Tables OUT

FETCH FROM @Tables INTO @TableName, @NodeID;
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @cmd = 'INSERT INTO #TemporaryResults
        SELECT DISTINCT b.AppPort, NULLIF(ns1.InterfaceID,0) AS InterfaceIDRx, NULLIF(ns2.InterfaceID,0) AS InterfaceIDTx
        FROM ' + @TableName + ' data WITH(NOLOCK)
            JOIN #Applications b ON (b.AppPort IN (data.SourcePort, data.DestPort)
                OR EXISTS (SELECT 1 FROM ConstituentPorts CP WHERE CP.AppID = b.AppPort AND CP.Port IN (data.SourcePort, data.DestPort)))
            LEFT JOIN NetFlowSources ns1 ON ns1.InterfaceID = data.InterfaceIDRx AND ns1.Enabled=1
            LEFT JOIN NetFlowSources ns2 ON ns2.InterfaceID = data.InterfaceIDTx AND ns2.Enabled=1
        WHERE (ns1.InterfaceID IS NOT NULL OR ns2.InterfaceID IS NOT NULL) AND {0}';
    EXEC (@cmd)
    FETCH FROM @Tables INTO @TableName, @NodeID;
END
CLOSE @Tables
DEALLOCATE @Tables

SELECT DISTINCT AppID, b.AppPort AS Port,
    CASE WHEN b.AppPort > 100000 THEN b.ServiceName ELSE b.ServiceName + ' - Port (' + convert(varchar(10), b.AppPort) + ')' END AS ServiceName,
    TCP, n.Caption NodeCaption, i.Caption InterfaceCaption, n.NodeID, i.InterfaceID
FROM #TemporaryResults AS data
UNPIVOT (InterfaceID FOR tmp IN (InterfaceIDRx, InterfaceIDTx)) AS unpvt
    JOIN #Applications b ON b.AppPort = unpvt.AppPort
    JOIN Interfaces i ON i.InterfaceID = unpvt.InterfaceID
    JOIN Nodes n ON n.NodeID = i.NodeID
ORDER BY ServiceName, TCP, NodeCaption, InterfaceCaption

DROP TABLE #TemporaryResults
";

        public IEnumerable<IDataRecord> GetSearchApplicationsDetails(string field, string searchStr, int maxSearchResults, ITimePeriodFilter timePeriodFilter, bool useNetflowSearchByPort)
        {
            // The text is trimmed as in the port check, so the pattern sent is the one validated.
            // The bounds use the invariant sortable pattern yyyy-MM-ddTHH:mm:ss, so the server
            // reads them the same under any culture.
            var parameters = new Dictionary<string, object>
            {
                { "@SearchStr", searchStr.Trim() },
                { "@MaxResults", maxSearchResults },
                { "@DateStart", timePeriodFilter.StartTime.ToString("s", CultureInfo.InvariantCulture) },
                { "@DateEnd", timePeriodFilter.EndTime.ToString("s", CultureInfo.InvariantCulture) },
            };
            // BuildQuery runs before any database call, so a bad field or port text throws
            // ArgumentException here. maxSearchResults feeds all three TOP clauses, which cap each
            // branch and the merged list.
            return SqlReportingHelper.GetData(BuildQuery(field, searchStr, timePeriodFilter, useNetflowSearchByPort), parameters);
        }

        /// <summary>The columns are checked by building the query; a wrong field or port text gives false and a message.</summary>
        public bool IsSearchQueryValid(string field, string searchStr, out string errorMessage)
        {
            try
            {
                // Only the applications part is built, because the field and port checks live
                // there and judging the search text needs no period.
                BuildApplicationsQuery(field, searchStr);
                errorMessage = string.Empty;
                return true;
            }
            catch (ArgumentException argEx)
            {
                // Returning false lets a caller check the input first, since
                // GetSearchApplicationsDetails would throw the same exception.
                errorMessage = ExceptionHelper.GetLocalizedOrDefaultMessage(argEx);
                return false;
            }
        }

        internal string BuildQuery(string field, string searchStr, ITimePeriodFilter timePeriodFilter, bool useNetflowSearchByPort)
        {
            // Both follow-up queries join #Applications, so its creation must come first and its
            // drop last. The period condition lands inside the quoted @cmd string of the
            // flow-table loop, so each single quote is doubled; otherwise a quote would end that
            // literal early. The port query reads its table directly and needs no period.
            return BuildApplicationsQuery(field, searchStr)
                + (useNetflowSearchByPort ? ByPortQuery : string.Format(ByFlowsQuery, FilterSqlBuilder.GetSqlWhere(timePeriodFilter).Replace("'", "''")))
                + "\nDROP TABLE #Applications\n";
        }

        /// <summary>"Port": a port number, SQL wildcards allowed; "AppName": any text.</summary>
        private static string BuildApplicationsQuery(string field, string searchStr)
        {
            if (field == "Port")
            {
                // For Port, ServicePorts is matched on Port and multi-port applications on their
                // constituent CP.Port, so an application is found through any of its ports.
                if (!PortRegex.IsMatch(searchStr.Trim()))
                    throw new ArgumentException("A port search takes a port number, with wildcards if wanted.", "searchStr");
                return string.Format(ApplicationsQuery, "Port", "CP.Port");
            }
            // Names are matched against ServiceName and MPA.AppName with no format check, so any
            // text, wildcards included, is accepted.
            if (field == "AppName")
                return string.Format(ApplicationsQuery, "ServiceName", "MPA.AppName");
            // The comparisons are exact and case-sensitive, so any other field, such as port,
            // fails here.
            throw new ArgumentException("Invalid search field.", "field");
        }
    }
}
