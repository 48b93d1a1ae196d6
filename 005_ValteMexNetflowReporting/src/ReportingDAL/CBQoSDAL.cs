/*
 * Generates T-SQL batches for class-based QoS reports: a ranking of policy classes by bytes over
 * the filter period, per-interval byte totals per class, and the current policy configuration of
 * one node with recent bit rates. The base-class overrides take the required StatsID from the
 * custom arguments. They hand it, with the filter collection, to static builders that fill
 * placeholders in fixed templates. Both traffic builders share BuildCbqosFilter, whose clause ends
 * up inside dynamic SQL literals. Top and detail text goes back to the base class, while
 * configuration details run through SqlReportingHelper.GetData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Text;
using ValteMex.Data;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Reporting.Entities;
using ValteMex.Netflow.Reporting.Filters;
using log4net;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{   
    public class CBQoSDAL : ReportingDALBase
    {
        protected override bool IdsRequired => false;

        static string BuildCbqosTopQuery(IFilterCollection filters, int topCount, bool tx, bool rx, string statId) {
            // Start and end are written in the sortable "s" format (yyyy-MM-ddTHH:mm:ss) and
            // substituted as quoted literals for @StartDate and @EndDate.
            var start = filters.PeriodFilter.StartTime.ToString("s");
            var end = filters.PeriodFilter.EndTime.ToString("s");
            var filterClause = BuildCbqosFilter(filters, null, tx, rx, statId);
            // A topCount of -1 leaves out TOP, so every grouped class is returned.
            var topClause = topCount != -1 ? string.Format("SET @cmd = @cmd + N'TOP {0}';", topCount) : string.Empty;

            // The first dynamic statement sums bytes per interface, policy and class name for
            // policies still valid at the period end, and stores the result in #TopClass. The
            // second joins each row to its newest cbQoSStats sample for the same policy and stat
            // to report the last polled value. Class-default names get the policy name appended so
            // that defaults of different policies stay separate.
            var query = @"
CREATE TABLE #TopClass
(
	InterfaceID INT,
	CMID INT,
	ClassName nvarchar(100) COLLATE database_default,
	TotalBytes NUMERIC(20,0),
	Direction INT,
	PolicyName nvarchar(100) COLLATE database_default,
	StatsID int
)

DECLARE @cmd AS nvarchar(MAX)
DECLARE @span AS BIGINT
DECLARE @PollInterval INT

SELECT @PollInterval = ISNULL(Value,300) FROM NetFlowGlobalSettings WHERE KeyName = 'CBQoSPollingInterval'
SET @span = DATEDIFF(second, @StartDate, @EndDate)		

SET @cmd = N'
INSERT INTO #TopClass 
SELECT ';

[TOPCLAUSE]

SET @cmd = @cmd + N' p.InterfaceID, p.PolicyID as CMID, 
		(CASE WHEN LOWER(cm.CMName) = ''class-default'' THEN cm.CMName + N'' ('' + pm.PolicyName + N'')'' ELSE cm.CMName END) as ClassName, 
		SUM(dbo.GetBytesForPolicyClassMap(@Start, @End, @PollInterval, s.StartDate, s.EndDate, s.Value)) as TotalBytes, 
		MAX(p.Direction) as Direction, 
		MAX(pm.PolicyName) as PolicyName,
		MAX(s.StatsID) as StatsID
FROM cbQoSStats s
	JOIN cbQoSStatsDescription d ON d.StatsID = s.StatsID			
		JOIN cbQoSPolicy p ON p.PolicyID = s.PolicyID AND p.StartDate <= @End AND p.EndDate >= @End
			JOIN cbQoSClassMap cm ON cm.CMID = p.CMID
			JOIN cbQoSPolicyMap pm ON pm.PMID = p.PMID
WHERE @Start <= s.EndDate AND @End >= s.StartDate @FilterSQL @AccountLimitation
	GROUP BY p.InterfaceID, p.PolicyID, (CASE WHEN LOWER(cm.CMName) = ''class-default'' THEN cm.CMName + N'' ('' + PolicyName + N'')'' ELSE cm.CMName END)

ORDER BY TotalBytes DESC';


EXEC sp_executesql @cmd, N'@Start smalldatetime, @End smalldatetime, @PollInterval int', @Start=@StartDate, @End = @EndDate, @PollInterval = @PollInterval


    
SET @cmd = '
SELECT tc.CMID As ClassID, tc.ClassName, tc.TotalBytes, tc.Direction, tc.PolicyName, 
       s.Value as LastPolledValue,
       ' + STR(@PollInterval) + ' as LastPolledIntervalLength
FROM #TopClass  tc
    	LEFT JOIN cbQoSStats s ON s.PolicyID = tc.CMID AND tc.StatsID = s.StatsID AND
            s.StartDate = (SELECT MAX(StartDate) FROM cbQoSStats WHERE cbQoSStats.PolicyID=tc.CMID AND cbQoSStats.StatsID=tc.StatsID)
WHERE 0=0 @AccountLimitation
ORDER BY TotalBytes DESC'

EXEC (@cmd)

DROP TABLE #TopClass
"
                .Replace("@StartDate", "'" + start + "'")
                .Replace("@EndDate", "'" + end + "'")
                .Replace("@TopCount", topCount.ToString())
                .Replace("@FilterSQL", filterClause)
                .Replace("@AccountLimitation", string.Empty)
                .Replace("[TOPCLAUSE]", topClause);
            return query;
        }

        /// <summary>
        /// Splits the period into SampleMinutes-long intervals and sums each class's bytes per
        /// interval, labelling each row by the interval's end.
        /// </summary>
        static string BuildCbqosDetailQuery(IFilterCollection filters, ArrayList ids, bool tx, bool rx, string statId, bool includeAbsolute)
        {
            var start = filters.PeriodFilter.StartTime.ToString("s");
            var end = filters.PeriodFilter.EndTime.ToString("s");
            var filterQueryClause = BuildCbqosFilter(filters, ids, tx, rx, statId);

            // Trace with a 60-minute period and 15-minute samples: DetailIntervalCount is 60/15+1
            // = 5. Intervals end at +15, +30, +45 and +60. The fifth would end at +75, so its end
            // is clamped to the period end and the loop stops. Each inserted row carries the
            // interval end in StartTime.
            var detailQuery = @"
DECLARE @cmd AS nvarchar(MAX)
DECLARE @PollInterval INT
SELECT @PollInterval = ISNULL(Value,300) FROM NetFlowGlobalSettings WHERE KeyName = 'CBQoSPollingInterval'

DECLARE @StartInterval AS INT
DECLARE @NumIntervals AS INT
DECLARE @DetailIntervalCount AS INT

SET @StartInterval = 1
SET @NumIntervals = 1

-- compute number of intervals
SET @DetailIntervalCount = (DATEDIFF(minute, @StartDate, @EndDate)/@DetailIntervalLength) +1;		

-- resest that we do not need latest 2 intervals in next step
SET @NumIntervals = @DetailIntervalCount

IF (@DetailIntervalCount > 0 ) 
BEGIN
	DECLARE @Start As varchar(20)
	DECLARE @End As varchar(20)
	DECLARE @TmpDate As varchar(20)

	SET @Start = @StartDate
	SET @End = @EndDate    

	CREATE TABLE #DetailClass
	(
		StartTime DateTime,
		ClassID int,	
		ClassName NVARCHAR(100) COLLATE database_default,
		TotalBytes NUMERIC(20,0)
	)

	-- generate DETAIL query
	WHILE( @NumIntervals > 0 )
	BEGIN		
		SET @Start = DATEADD(minute, (@StartInterval -1)* @DetailIntervalLength, @StartDate)
		SET @End = DATEADD(minute, @DetailIntervalLength, @Start)		
		
        IF( @End > CAST( @EndDate as datetime) )
		BEGIN
            SET @End = @EndDate;
			SET @NumIntervals = 0;
		END

		SET @cmd = N'
		INSERT INTO #DetailClass
		SELECT @End As StartTime,
			   p.PolicyID As ClassID,
			   (CASE WHEN LOWER(cm.CMName) = ''class-default'' THEN cm.CMName + N''('' + pm.PolicyName + N'')'' ELSE cm.CMName END) As ClassName,
			   dbo.GetBytesForPolicyClassMap(@Start,@End, @PollInterval, s.StartDate, s.EndDate, s.Value) AS TotalBytes
		FROM cbQoSStats	s 	 		
			JOIN cbQoSStatsDescription d ON d.StatsID = s.StatsID	
				JOIN cbQoSPolicy p ON p.PolicyID = s.PolicyID
					JOIN cbQoSPolicyMap pm ON pm.PMID = p.PMID
					JOIN cbQoSClassMap cm ON cm.CMID = p.CMID
		WHERE @Start <= s.EndDate AND @End >= s.StartDate @FilterSQL @AccountLimitation'
		
		EXEC sp_executesql @cmd, N'@Start smalldatetime, @End smalldatetime, @PollInterval int', @Start=@Start, @End = @End, @PollInterval = @PollInterval
		
		-- next interval			
		SET @NumIntervals = @NumIntervals - 1
		SET @StartInterval = @StartInterval + 1
	END

	SET @cmd = N'SELECT ClassID, StartTime, SUM(TotalBytes) AS TotalBytes
	FROM #DetailClass
	GROUP BY StartTime, ClassID '

    [INCLUDEABSOLUTE]
	
	EXEC (@cmd)

	DROP TABLE #DetailClass
END
"
            .Replace("@StartDate", "'" + start + "'")
            .Replace("@EndDate", "'" + end + "'")
            .Replace("@FilterSQL", filterQueryClause)
            .Replace("@AccountLimitation", string.Empty)
            .Replace("@DetailIntervalLength", FilterExtensions.PeriodFilterDb(filters).SampleMinutes.ToString());

            // WITH ROLLUP on (StartTime, ClassID) adds a row per StartTime, with ClassID NULL,
            // holding the total of all classes; HAVING drops the grand-total row whose StartTime
            // is NULL.
            var additionalOutput = includeAbsolute
                                       ? "SET @cmd = @cmd + N' WITH ROLLUP HAVING StartTime IS NOT NULL'"
                                       : string.Empty;

            detailQuery = detailQuery.Replace("[INCLUDEABSOLUTE]", additionalOutput);
            return detailQuery;
        }

        /// <summary>
        /// Returns a run of AND conditions on p and d for appending to a WHERE clause; the IDs are
        /// formatted straight into the text.
        /// </summary>
        private static string BuildCbqosFilter(IFilterCollection filters, ArrayList ids, bool tx, bool rx, string statId)
        {
            var classIdClause = new StringBuilder();
            var nodeClause = new StringBuilder();
            var interfaceClause = new StringBuilder();

            // Interface and node IDs are gathered into comma lists for IN. Each class-map filter
            // adds its own PolicyID equality, so two such filters must both match.
            foreach (var filter in filters) {
                if (filter is INetflowInterfaceFilter) {
                    interfaceClause.AppendFormat("{0},", (filter as INetflowInterfaceFilter).InterfaceID);
                } else if (filter is INetflowSourceFilter) {
                    nodeClause.AppendFormat("{0},", (filter as INetflowSourceFilter).NodeID);
                } else if (filter is INetflowCBQoSClassMapFilter) {
                    classIdClause.AppendFormat(" AND p.PolicyID={0}", (filter as INetflowCBQoSClassMapFilter).ClassID);
                }
            }

            // With only one direction set, rx selects 1 (labelled input in the configuration
            // query) and otherwise 2 (output); the latter also applies when both flags are false.
            if (!(tx && rx)) {
                classIdClause.AppendFormat(" AND p.Direction={0} ", rx ? "1" : "2");
            }
            // The collection's NetflowSource joins the same lists: an interface source by its
            // InterfaceID, any other source by its NodeID.
            if (filters.NetflowSource != null) {
                if (filters.NetflowSource is INetflowInterfaceFilter) {
                    interfaceClause.AppendFormat("{0},", (filters.NetflowSource as INetflowInterfaceFilter).InterfaceID);
                } else {
                    nodeClause.AppendFormat("{0},", filters.NetflowSource.NodeID);
                }
            }
            // Drops the trailing comma; for example, interfaces 5 and 7 give " AND p.InterfaceID
            // IN (5,7)".
            if (interfaceClause.Length != 0) {
                interfaceClause.Remove(interfaceClause.Length - 1, 1);
                classIdClause.AppendFormat(" AND p.InterfaceID IN ({0})", interfaceClause.ToString());
            }

            if (nodeClause.Length != 0) {
                nodeClause.Remove(nodeClause.Length - 1, 1);
                classIdClause.AppendFormat(" AND p.NodeID IN ({0})", nodeClause.ToString());
            }

            // Null or empty ids add no PolicyID restriction; each element is appended in its
            // string form.
            if (ids != null && ids.Count > 0) {
                classIdClause.Append(" AND p.PolicyID IN ( ");
                for (int i = 0; i < ids.Count; i++) {
                    object o = ids[i];
                    if (i != 0)
                        classIdClause.Append(",");
                    classIdClause.Append(o);
                }
                classIdClause.Append(" ) ");
            }

            // Quotes are doubled because the clause sits inside an N'...' literal that
            // sp_executesql runs, so N''X'' executes as N'X'. A quote inside statId becomes '''',
            // which is '' once the dynamic SQL is executed, and that is one literal quote. A null
            // statId compares StatsName with an empty string.
            classIdClause.AppendFormat(" AND d.StatsName=N''{0}'' ", (statId ?? string.Empty).Replace("'", "''''"));

            return classIdClause.ToString();
        }

        /// <summary>
        /// Lists the node's policies valid at the current server time, with an interface or policy
        /// ID of 0 meaning all. It then fills last-hour and last-day bit rates for the
        /// cbQosCMPostPolicyByte64 statistic and their percentage of the interface's OutBandwidth,
        /// which stays 0 when bandwidth is not positive.
        /// </summary>
        private string BuildConfigurationDetailsQuery(int nodeId, int interfaceId, int policyId)
        {
            var query = @"
DECLARE @NodeID int
DECLARE @InterfaceID int
DECLARE @PolicyID int

SET @NodeID = {0}
SET @InterfaceID = {1}
SET @PolicyID = {2}

-- Insert statements for procedure here
	SELECT	
		p.InterfaceID,
		pm.PolicyName, 
		(CASE p.Direction WHEN 1 THEN 'input' WHEN 2 THEN 'output' END) AS [Direction], 
		pm.PolicyDesc AS [PolicyDescription],
		cm.CMName AS [ClassMapName],
		(CASE cm.CMInfo WHEN 1 THEN 'none' WHEN 2 THEN 'matchAll' WHEN 3 THEN 'matchAny' END) AS [Condition],
		cm.CMDesc AS [ClassMapDescription],
		cm.CMID AS [ClassMapID],
		p.PolicyID,
		CONVERT(NUMERIC(20,2), 0) AS [LastHourRate],
		CONVERT(NUMERIC(20,2), 0) AS [LastDayRate],
		CONVERT(NUMERIC(20,2), 0) AS [LastHourRatePerc],
		CONVERT(NUMERIC(20,2), 0) AS [LastDayRatePerc]
	INTO #TmpResults
	FROM cbQoSPolicy p 
		JOIN cbQoSPolicyMap pm ON p.PMID=pm.PMID
				JOIN cbQoSClassMap cm ON p.CMID=cm.CMID
	WHERE p.NodeID=@NodeID AND GETDATE() BETWEEN p.StartDate AND p.EndDate
			AND (p.InterfaceID=@InterfaceID OR @InterfaceID=0)
			AND (p.PolicyID=@PolicyID OR @PolicyID=0)
			
	UPDATE #TmpResults
	SET 
		LastHourRate = dbo.GetBitRateForPolicyClassMap (DATEADD(hour, -1, GETDATE()), GETDATE(), 'cbQosCMPostPolicyByte64', PolicyID),
		LastDayRate = dbo.GetBitRateForPolicyClassMap (DATEADD(day, -1, GETDATE()), GETDATE(), 'cbQosCMPostPolicyByte64', PolicyID)
	
	UPDATE #TmpResults
	SET
		LastHourRatePerc = CASE WHEN OutBandwidth>0 THEN LastHourRate * 100 / OutBandwidth ELSE 0 END,
		LastDayRatePerc = CASE WHEN OutBandwidth>0 THEN LastDayRate * 100 / OutBandwidth ELSE 0 END
	FROM
		#TmpResults t JOIN dbo.Interfaces i ON t.InterfaceID=i.InterfaceID 		
			
	SELECT * FROM #TmpResults
	
DROP TABLE #TmpResults
";
            // Only the three integers are formatted in, and the template has no other braces for
            // string.Format to read as placeholders.
            return string.Format(query, nodeId, interfaceId, policyId);
        }

        public IEnumerable<IDataRecord> GetConfigurationDetailsData(int nodeId, int interfaceId, int policyId)
        {
            string query = this.BuildConfigurationDetailsQuery(nodeId, interfaceId, policyId);
            return SqlReportingHelper.GetData(query);
        }

        /// <summary>
        /// StatsID names the statistic that the filter matches against
        /// cbQoSStatsDescription.StatsName; if it is absent, an ArgumentException is thrown.
        /// </summary>
        private string GetStatsId(Dictionary<string, string> customArguments)
        {
            string statId;
            if (customArguments.TryGetValue("StatsID", out statId))
            {
                return statId;
            }
            
            throw new ArgumentException("Custom arguments do not contain StatsID.");
        }

        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, Dictionary<string, string> customArguments, bool isAbsolute, string topKey)
        {
            // Direction comes from the filter collection's Egress and Ingress flags, which replace
            // the tx and rx arguments, whereas BuildDetailQuery uses its arguments as passed.
            tx = filters.Egress;
            rx = filters.Ingress;
            string statId = GetStatsId(customArguments);
            return BuildCbqosTopQuery(filters, count, tx, rx, statId);
        }

        protected override string BuildDetailQuery(IFilterCollection filters, bool includeAbsolute, bool tx, bool rx, ArrayList ids, Dictionary<string, string> customArguments)
        {
            string statId = GetStatsId(customArguments);
            return BuildCbqosDetailQuery(filters, ids, tx, rx, statId, includeAbsolute);
        }
    }
}
