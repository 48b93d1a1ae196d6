/*
 * Builds and runs the SQL batch behind the endpoint search. The batch first picks a source table
 * from the search field. It then fills the temp table #EndpointIPSorts with up to maxSearchResults
 * distinct IPAddressSort values that match a WHERE clause built from the field and search string.
 * From those addresses it returns rows of ItemID, ItemName, node and interface. It does this
 * either by walking the per-period flow tables from swsp_NetFlowGetParametersForTopXX or by
 * joining NetFlowSearchByAddress. IsSearchQueryValid runs the same WHERE builder on its own, so
 * bad input can be reported before any query is sent.
 */
using System;

using System.Collections.Generic;

using System.Data;

using System.Data.SqlClient;

using System.Linq;

using System.Text;

using System.Text.RegularExpressions;
using ValteMex.Internationalization.Exceptions;
using ValteMex.Netflow.Reporting.Common.Filters;

using ValteMex.Netflow.Reporting.Filters.SQL;

using ValteMex.Orion.Common;



namespace ValteMex.Netflow.Reporting.ReportingDAL

{

    // this class is used by SearchEndpoints action to query database

    internal class SearchEndpointsActionDAL

    {
        /// <summary>
        /// Checks only the shape "a.b.c.d - e.f.g.h", with any spaces around the hyphen; each octet
        /// may be one to three digits, up to 999. Groups 1 and 2 capture the two ends.
        /// </summary>
        public static readonly Regex IPRangeRegex = new Regex(@"^(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}) *- *(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3})$", 
            RegexOptions.Compiled);
        private const string IP_RANGE_PATTERN = @"^(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}) *- *(\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3})$";

        /// <summary>
        /// The field is pasted into the SQL text unquoted, so only letters, digits, underscore, dot
        /// and square brackets may reach it; an empty string also matches.
        /// </summary>
        private static readonly Regex FieldNameRegex = new Regex(@"^[A-Za-z0-9_\.\[\]]*$", RegexOptions.Compiled);



        #region public part



        // searchStr parameter contains SQL wildcards

        public IEnumerable<IDataRecord> GetSearchEndpointsDetails(string field, string searchStr, int maxSearchResults, ITimePeriodFilter timePeriodFilter, bool useNetflowSearchByAddress)

        {

            string sqlQuery = SearchEndpointsDetailsQuery(field, searchStr, maxSearchResults, timePeriodFilter, useNetflowSearchByAddress);

            string queryWithLimitations = SqlTemplates.AppendLimitations(sqlQuery, null);

            // GetData is an iterator, so the batch runs only when the caller enumerates. Every
            // yielded record is the same reader, moved forward, so values must be read before
            // asking for the next one.
            return SqlReportingHelper.GetData(queryWithLimitations);

        }



        /// <summary>
        /// Builds the WHERE clause and throws it away. Only an ArgumentException or a subclass
        /// turns into false; any other exception leaves this method.
        /// </summary>
        public bool IsSearchQueryValid(string field, string searchStr, out string errorMessage)

        {

            try

            {

                BuildWhereCondition(field, searchStr);

                errorMessage = string.Empty;

                return true;

            }

            catch (ArgumentException argEx)

            {

                errorMessage = ExceptionHelper.GetLocalizedOrDefaultMessage(argEx);

                return false;

            }

        }

        #endregion



        /// <summary>
        /// Returns a clause beginning with " WHERE". For the IPAddress field (case-insensitive) it
        /// tests the numeric IPAddressSort column; for any other field it applies LIKE to that
        /// column.
        /// </summary>
        private string BuildWhereCondition(string field, string searchStr)

        {

            string whereCondition = string.Empty;



            if (field.Equals("IPAddress", StringComparison.InvariantCultureIgnoreCase))

            {

                // Trimming lets the anchored range pattern match input typed with leading or
                // trailing spaces.
                searchStr = searchStr.Trim();

                if (IPRangeRegex.IsMatch(searchStr))

                {

                    string lowerIPAddress = IPRangeRegex.Replace(searchStr, "$1");

                    string upperIPAddress = IPRangeRegex.Replace(searchStr, "$2");

                    string lowerIPAddressSort = Utils.IPSortFromIP(lowerIPAddress);

                    string upperIPAddressSort = Utils.IPSortFromIP(upperIPAddress);

                    long lowerIPSort = Convert.ToInt64(lowerIPAddressSort);

                    long upperIPSort = Convert.ToInt64(upperIPAddressSort);



                    if (lowerIPSort < upperIPSort)

                    {

                        whereCondition = string.Format(

                           " WHERE IPAddressSort BETWEEN {0} AND {1} ", lowerIPSort, upperIPSort);

                    }

                    else

                    {

                        whereCondition = string.Format(

                           " WHERE IPAddressSort BETWEEN {0} AND {1} ", upperIPSort, lowerIPSort);

                    }

                }

                else if (searchStr.IndexOf((char)'%') == -1)

                {

                    // Without a '%' the string is taken as one address and matched exactly on its
                    // sort value.
                    string ipAddressSort = Utils.IPSortFromIP(searchStr);

                    whereCondition = string.Format(" WHERE IPAddressSort = {0}", ipAddressSort);

                }

                // in case, in which the user wants to search for any address in a certain subnet (xxx.xxx.xxx.xx.)

                // we must convert the into the xxx.xxx.xxx.0 - xxx.xxx.xxx.255 range for correct results

                else if (searchStr.EndsWith(".%"))

                {

                    int dotCount = searchStr.Count(ch => ch == '.');

                    if (dotCount < 3)

                    {

                        // search string contains less than 3 dots, it has wrong format, we can fix it

                        for (int i = 0; i < (3 - dotCount); i++)

                        {

                            searchStr += ".%";

                        }

                    }

                    // Replace changes every ".%", so all wildcard octets become 0 for the lower
                    // bound and 255 for the upper.
                    string lowerIP = Utils.IPSortFromIP(searchStr.Replace(".%", ".0"));

                    string upperIP = Utils.IPSortFromIP(searchStr.Replace(".%", ".255"));

                    long lowerIPValue = Convert.ToInt64(lowerIP);

                    long upperIPValue = Convert.ToInt64(upperIP);

                    whereCondition = String.Format(" WHERE IPAddressSort BETWEEN {0} AND {1} ", lowerIPValue, upperIPValue);

                }

                // other general searches.

                else

                {

                    // Patterns with '%' elsewhere, such as "10.%.1", fall back to LIKE on the
                    // dotted text of each row; single quotes are doubled to stay inside the
                    // literal.
                    whereCondition = string.Format(" WHERE dbo.ConvertFromIPSort(IPAddressSort) LIKE '{0}' ", searchStr.Replace("'", "''"));

                }

            }

            else

            {

                if (!FieldNameRegex.IsMatch(field))

                {

                    // This is the ArgumentException that IsSearchQueryValid reports as a localized
                    // error message.
                    throw new ArgumentException("Invalid search field.", "field");

                }

                // N'' makes the pattern a Unicode literal. A null searchStr formats as empty,
                // giving LIKE N''; in the IPAddress branch a null would instead fail at Trim.
                whereCondition = string.Format(" WHERE {0} LIKE N'{1}' ", field, searchStr == null ? null : searchStr.Replace("'", "''"));

            }



            return whereCondition;

        }



        private string SearchEndpointsDetailsQuery(string field, string searchStr, int maxSearchResults, ITimePeriodFilter timePeriodFilter, bool useNetflowSearchByAddress)

        {

            StringBuilder queryBuilder = new StringBuilder();



            // we use a different table for IP search different than for DNS, when we search for IPAddress or IPAddressGroupName or IPAddressGroup all possible IPs will be in NetFlowEndpoints table

            // when DNS searching then all we endpoints with DNS hostnames are in "FlowCorrelationPostDNS" table.

            // Otherwise all non DNS endpoints are in "FlowCorrelation" table.

            string sqlTable;
            // These comparisons are case-sensitive and pick the table that the temp table is
            // filled from.
            if (string.Equals(field, "Domain") || string.Equals(field, "Hostname"))

            {

                sqlTable = "FlowCorrelationPostDNS";

            }

            else if (string.Equals(field, "IPAddress") || string.Equals(field, "IPAddressGroupName") || string.Equals(field, "IPAddressGroup"))

            {

                sqlTable = "NetFlowEndpoints";

            }

            else

            {

                sqlTable = "FlowCorrelation";

            }


            // {0} is the table and {1} the row cap. DISTINCT keeps the clustered primary key on
            // IPAddressSort from getting duplicates.
            queryBuilder.AppendFormat(@"SET NOCOUNT ON; 
CREATE TABLE #EndpointIPSorts(
    IPAddressSort bigint NOT NULL PRIMARY KEY CLUSTERED);

INSERT INTO #EndpointIPSorts 
SELECT DISTINCT TOP {1} {0}.IPAddressSort
FROM {0}", sqlTable, maxSearchResults);

            // For group fields, each address is joined to every enabled group whose range contains
            // it, and the WHERE clause then filters those rows.
            if (string.Equals(field, "IPAddressGroup") || string.Equals(field, "IPAddressGroupName"))

            {

                queryBuilder.Append(" INNER JOIN IPAddressGroups AS Groups ON (Groups.Enabled=1 AND (IPAddressSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))");

            }

            // The WHERE clause must follow the optional join so that it applies to the joined
            // rows.
            queryBuilder.Append(BuildWhereCondition(field, searchStr));



            // use slow method for detecting top sources/destination
            if (useNetflowSearchByAddress == false)

            {

                // For each table in the cursor returned for the period, dynamic SQL adds matching
                // source or destination rows that touch an enabled interface and pass filter {2}.
                // UNPIVOT then splits the Rx and Tx columns into one row per interface and drops
                // NULLs, so interfaces mapped to 0 by NULLIF do not appear.
                const string queryScript = @"
CREATE TABLE #TemporaryResults 
(
    IPAddressSort bigint,
    InterfaceIDRx int,
    InterfaceIDTx int
);

DECLARE @IntervalStart int
DECLARE @IntervalEnd int
DECLARE @Tables CURSOR

EXEC swsp_NetFlowGetParametersForTopXX
    @DateStart = '{0}',
    @DateEnd = '{1}',
    @IntervalStart = @IntervalStart OUT,
    @IntervalEnd = @IntervalEnd OUT,
    @Views = @Tables OUT

-- Start partial Inserts
DECLARE @TableName varchar(100)
DECLARE @NodeID varchar(100)
DECLARE @cmd varchar(MAX)

FETCH FROM @Tables INTO @TableName, @NodeID;
WHILE @@FETCH_STATUS = 0
BEGIN		

    SET @cmd = 'INSERT INTO #TemporaryResults 
        SELECT DISTINCT              
               b.IPAddressSort, 
               NULLIF(ns1.InterfaceID,0) AS InterfaceIDRx,
               NULLIF(ns2.InterfaceID,0) AS InterfaceIDTx
        FROM ' + @TableName + ' data WITH(NOLOCK)
            JOIN #EndpointIPSorts b ON (data.SourceIPSort = b.IPAddressSort OR data.DestIPSort = b.IPAddressSort)        
            LEFT JOIN NetFlowSources ns1 ON ns1.InterfaceID = data.InterfaceIDRx AND ns1.Enabled=1
            LEFT JOIN NetFlowSources ns2 ON ns2.InterfaceID = data.InterfaceIDTx AND ns2.Enabled=1    
            
            --joining with limitations information 
            INNER JOIN #NetflowSources ns ON ns.InterfaceID = data.InterfaceIDRx OR ns.InterfaceID = data.InterfaceIDTx

        WHERE (ns1.InterfaceID IS NOT NULL OR ns2.InterfaceID IS NOT NULL) AND {2}';

    EXEC (@cmd)		
	FETCH FROM @Tables INTO @TableName, @NodeID;
END
CLOSE @Tables
DEALLOCATE @Tables
-- End partial Inserts

SELECT DISTINCT 
       dbo.ConvertFromIPSort(unpvt.IPAddressSort) as ItemID, COALESCE(dns.Hostname, dbo.ConvertFromIPSort(unpvt.IPAddressSort)) as ItemName, 
       n.Caption NodeCaption, i.Caption InterfaceCaption, 
       n.NodeID, i.InterfaceID
FROM #TemporaryResults as data
UNPIVOT
(
    InterfaceID FOR tmp IN (InterfaceIDRx, InterfaceIDTx)
) AS unpvt
    JOIN Interfaces i ON i.InterfaceID = unpvt.InterfaceID
    JOIN Nodes n ON n.NodeID = i.NodeID 
    LEFT JOIN FlowCorrelationPostDNS dns ON dns.IPAddressSort=unpvt.IPAddressSort
ORDER BY COALESCE(dns.Hostname, dbo.ConvertFromIPSort(unpvt.IPAddressSort)), NodeCaption, InterfaceCaption

DROP TABLE #TemporaryResults;
";



                string filterSql = FilterSqlBuilder.GetSqlWhere(timePeriodFilter);

                // The filter is placed inside the quoted @cmd string literal, so its own quotes
                // must be doubled to survive that nesting.
                filterSql = filterSql.Replace("'", "''");



                // The "s" format writes the times as yyyy-MM-ddTHH:mm:ss into the quoted
                // @DateStart and @DateEnd values.
                queryBuilder.AppendFormat(

                    queryScript,

                    timePeriodFilter.StartTime.ToString("s"),

                    timePeriodFilter.EndTime.ToString("s"),

                    filterSql);

            }

            // use fast method for detecting top sources/destination

            else

            {

                // This path reads the NetFlowSearchByAddress table in one join and does not use
                // timePeriodFilter.
                const string queryScript = @"
SELECT  dbo.ConvertFromIPSort(b.IPAddressSort) as ItemID, COALESCE(dns.Hostname, dbo.ConvertFromIPSort(b.IPAddressSort)) as ItemName, 
        n.Caption NodeCaption, i.Caption InterfaceCaption, 
        n.NodeID, i.InterfaceID
FROM NetFlowSearchByAddress a
    JOIN #EndpointIPSorts b ON a.IPAddress = b.IPAddressSort
    JOIN Interfaces i ON a.InterfaceId = i.InterfaceID
    JOIN Nodes n ON i.NodeID = n.NodeID
    JOIN NetFlowSources ns ON i.InterfaceID=ns.InterfaceID AND ns.Enabled=1
    LEFT JOIN FlowCorrelationPostDNS dns ON dns.IPAddressSort=b.IPAddressSort
ORDER BY dns.Hostname, NodeCaption, InterfaceCaption ";



                queryBuilder.Append(queryScript);



            }

            // we need to drop the temporary table

            queryBuilder.Append("\nDROP TABLE #EndpointIPSorts\n");

            // Whichever path ran, the returned text ends by dropping #EndpointIPSorts; the slow
            // script drops #TemporaryResults itself.
            return queryBuilder.ToString();

        }

    }

}
