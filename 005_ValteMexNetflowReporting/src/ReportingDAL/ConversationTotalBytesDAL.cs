using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.Filters;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    public class ConversationTotalBytesDAL : ReportingDALBase
    {
        private enum ConversationType { Conversation = 1, AutonomousSystemConversation = 2 }

        private static readonly Log _log = new Log();

        private ConversationType conversationType;

        private Type NativeFilterType
        {
            get
            {
                switch (conversationType)
                {
                    case ConversationType.Conversation:
                        return typeof(ConversationFilter);
                    case ConversationType.AutonomousSystemConversation:
                        return typeof(AutonomousSystemConversationFilter);
                    default:
                        throw new InvalidOperationException("NativeFilterType is not supported: " + conversationType);
                }
            }
        }

        private string GetSourceKey(IFilterCollection filters)
        { return ToNumericKey(GetConversation(filters).Key); }

        private string GetDestKey(IFilterCollection filters)
        { return ToNumericKey(GetConversation(filters).Value); }

        private static string ToNumericKey(string key)
        {
            long value;
            if (!long.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                throw new ArgumentException(string.Format("Invalid key value: '{0}'", key));
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private KeyValuePair<string, string> GetConversation(IFilterCollection filters)
        {
            var conversations = new List<KeyValuePair<string, string>>();

            switch (conversationType)
            {
                case ConversationType.Conversation:
                    if (filters.ViewDefinitionFilter is ConversationFilter)
                        conversations = (filters.ViewDefinitionFilter as ConversationFilter).Conversations;
                    break;
                case ConversationType.AutonomousSystemConversation:
                    if (filters.ViewDefinitionFilter is AutonomousSystemConversationFilter)
                        conversations = (filters.ViewDefinitionFilter as AutonomousSystemConversationFilter).Conversations;
                    break;
                default:
                    throw new ArgumentException(string.Format("Incorrect ViewDefinitionFilter. ViewDefinitionFilter is: '{0}'", filters.ViewDefinitionFilter));
            }

            if (conversations.Count == 0)
                throw new ArgumentException(string.Format("Missing Conversation. ViewDefinitionFilter is: '{0}' but conversation is invalid.", filters.ViewDefinitionFilter));
            return conversations[0];
        }

        private void CheckCorrectConversationFilter(IFilterCollection filters)
        {
            if (filters.ViewDefinitionFilter.GetType().Equals(NativeFilterType)
                && (string.IsNullOrEmpty(GetConversation(filters).Key)==false))
                return;
            throw new ArgumentException(string.Format("ConversationType doesn't correnspond to filter or Conversation filter invalid! ConversationType={0}, filter={1}", conversationType, filters.ViewDefinitionFilter.GetType()));
        }

        #region New Unified Queries

        private string BuildUnifiedQuery(IFilterCollection filters, int topCount, bool isAbsolute, string topKey)
        {
            CheckCorrectConversationFilter(filters);
            if (!String.IsNullOrEmpty(topKey))
                topKey = ToNumericKey(topKey);
            StringBuilder resultQuery = new StringBuilder();
            resultQuery.Append(string.Format("-- Top query for Conversation Total Bytes: ({0})", conversationType));
            string tempQuery = string.Empty;

            if (filters.Ingress)
            {
                string flowTrafficQueryIn = string.Format(@"
            SELECT 
				{0} AS InterfaceID,
				{1} AS TotalDataIngress,
				{2} AS TotalDataEgress,
				*
			 FROM 
				 ' + @TableName + @WithNoLock + '
             WHERE [FLOWFILTERS] AND ({3})   
", "InterfaceIDRx", "TotalBytes", "0", "{2}");

                tempQuery = string.Format(@"
        SELECT
			{1} AS TopKey,
			[DTTOPXXINTERFACENODESELECT]
			SUM(TotalDataIngress) AS TotalDataIngress,
	        SUM(TotalDataEgress) AS TotalDataEgress
		FROM
		(
			 {0}
		) TopXXTable
        [DTJOIN]
        WHERE (1=1) [JOINFILTERS] {2}
        [CONDITIONGROUPBYCLAUSE] [DTTOPXXINTERFACENODEGROUP]
", flowTrafficQueryIn, "{0}", "{1}");
            }

            if (filters.Egress)
            {
                if (filters.Ingress)
                {
                    tempQuery += @"
        UNION ALL" + Environment.NewLine;
                }

                string flowTrafficQueryOut = string.Format(@"
            SELECT 
				{0} AS InterfaceID,
				{1} AS TotalDataIngress,
				{2} AS TotalDataEgress,
				*
			 FROM 
				 ' + @TableName + @WithNoLock + '
             WHERE [FLOWFILTERS] AND ({3})   
", "InterfaceIDTx", "0", "TotalBytes", "{2}");

                tempQuery += string.Format(@"
        SELECT
			{1} AS TopKey,
			[DTTOPXXINTERFACENODESELECT]
			SUM(TotalDataIngress) AS TotalDataIngress,
	        SUM(TotalDataEgress) AS TotalDataEgress
		FROM
		(
			 {0}
		) TopXXTable
        [DTJOIN]
        WHERE (1=1) [JOINFILTERS] {2}
        [CONDITIONGROUPBYCLAUSE] [DTTOPXXINTERFACENODEGROUP]
", flowTrafficQueryOut, "{0}", "{1}");
            }

            string innerQuery = string.Empty;
            var filterDTFilterSrc = "[DTFILTER_SRC]";
            var filterDTFilterDst = "[DTFILTER_DST]";
            innerQuery = string.Format(tempQuery, "''" + GetSourceKey(filters) + "''",filterDTFilterDst,"[FROM_1]");
            innerQuery += @"
        UNION ALL" + Environment.NewLine;
            innerQuery += string.Format(tempQuery, "''" + GetDestKey(filters) + "''", filterDTFilterSrc, "[FROM_2]");

            innerQuery = ApplyNativeFilter(innerQuery, filters);            
            innerQuery = innerQuery.Replace("[CONDITIONGROUPBYCLAUSE]", String.IsNullOrEmpty(topKey) ? "" : "GROUP BY");

            string topClause = String.IsNullOrEmpty(topKey) ? String.Empty : String.Format("(TopKey = ''{0}'')", topKey);

            string topQueryInnerSelect = String.Format(SqlTemplates.GetTopQueryOuterSelect(@"
SET @cmd = @cmd + '
    SELECT
		TopKey,
        [DTINTERFACENODESELECT]
		SUM(TotalDataIngress + TotalDataEgress) AS TotalData,
        SUM(TotalDataIngress) AS TotalDataIngress,
        SUM(TotalDataEgress) AS TotalDataEgress 
    FROM
    (
        {0}

    ) AS A
    WHERE (TotalDataIngress IS NOT NULL) [DTTOPKEYWHERE]
    GROUP BY TopKey [DTINTERFACENODEGROUP]
';", topClause, " AND"), innerQuery);

            resultQuery.Append("\n\n--Temp tables creation");

            resultQuery.Append(@"
--Temp tables creation
-- Aggregate table
CREATE TABLE #TopTransferredDataPre
(
    TopKey bigint,
	InterfaceID int NULL,
    NodeID int NULL,
	TotalData bigint NOT NULL,
    TotalDataIngress bigint NOT NULL,
    TotalDataEgress bigint NOT NULL
)
");

            string topData = topQueryInnerSelect;

            resultQuery.Append(@"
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

            resultQuery.Replace("[DTDUMPINGTABLE]", "#TopTransferredDataPre");
            resultQuery.Replace("[DTDUMPINGCOMMAND]", topData);            
            
            InsertSelectSQL(resultQuery);

            resultQuery.Append(@"
    NodeID, 
    InterfaceID,
    SUM(TotalData) AS TotalBytes,
    0 AS TotalPackets,
    SUM(TotalDataIngress) AS TotalBytesIngress, 
    SUM(TotalDataEgress) AS TotalBytesEgress 
FROM
    #TopTransferredDataPre AS FlowStats");

            InsertJoinSQL(resultQuery);

            resultQuery.Append(@"
GROUP BY 
    FlowStats.TopKey,
    NodeID, 
    InterfaceID
    [DTWITHROLLUP]
HAVING
(
    FlowStats.TopKey IS NOT NULL
)
ORDER BY TotalBytes DESC, NodeID, InterfaceID");

            resultQuery.Append(@"
DROP TABLE #TopTransferredDataPre");

            NativeFilterInfo nativeFilterInfo = new NativeFilterInfo(NativeFilterType);
            return SqlTemplates.FinalizeUnifiedQuery(resultQuery.ToString(), filters, topCount, isAbsolute, topKey, nativeFilterInfo).Replace("GROUP BY ,", "GROUP BY ");
        }

        private void InsertSelectSQL(StringBuilder queryBuilder)
        {
            switch (conversationType)
            {
                case ConversationType.Conversation:
                    queryBuilder.Append(@"-- Select From Aggregate and Join
                    SELECT FlowStats.TopKey,
                    MAX(ISNULL(NULLIF(SourceCorrelation.FullHostname,''), dbo.ConvertFromIPSort(FlowStats.TopKey))) AS KeyName, ");
                    break;
                case ConversationType.AutonomousSystemConversation:
                    queryBuilder.Append(@"-- Select From Aggregate and Join
                SELECT FlowStats.TopKey,
                MAX(CASE WHEN NULLIF(SourceCorrelation.Name,'') IS NULL THEN CONVERT(varchar,FlowStats.TopKey) 
	                ELSE SourceCorrelation.Name + ' ('+CONVERT(varchar,FlowStats.TopKey)+')' END) AS KeyName,");
                    break;
                default:
                    throw new InvalidOperationException("InsertSelectSQL, unknown ConversationType: " + conversationType);
            }
        }

        private void InsertJoinSQL(StringBuilder queryBuilder)
        {
            switch (conversationType)
            {
                case ConversationType.Conversation:
                    queryBuilder.Append(@"  
    LEFT JOIN FlowCorrelationPostDNS AS SourceCorrelation ON FlowStats.TopKey = SourceCorrelation.IPAddressSort");
                    break;
                case ConversationType.AutonomousSystemConversation:
                    queryBuilder.Append(@"  
    LEFT JOIN NetFlowAutonomousSystems AS SourceCorrelation ON FlowStats.TopKey = SourceCorrelation.ID");
                    break;
                default:
                    throw new InvalidOperationException("InsertJoinSQL, unknown ConversationType: " + conversationType);
            }
        }


        #endregion

        public string BuildDetailDataQuery(IFilterCollection filters, ArrayList ids, bool absolute)
        {
            CheckCorrectConversationFilter(filters);

            string resultQuery = string.Empty;

            var filterDTFilterSrc = "[DTFILTER_SRC]";
            var filterDTFilterDst = "[DTFILTER_DST]";

            resultQuery = string.Format(@"
SELECT {0} AS TopKey, [DTFIELD] as StartTime, [SUM_TEMPLATE]
FROM [DTDATA]
[DTJOIN]
WHERE  (1=1) [JOINFILTERS] {1} AND {2}
GROUP BY [DTFIELDGROUPING]
", "''" + GetSourceKey(filters) + "''", filterDTFilterDst, "[FROM_1]");
            resultQuery += string.Format(@"{0}{0}UNION ALL{0}{0}", Environment.NewLine);
            resultQuery += string.Format(@"
SELECT {0} AS TopKey, [DTFIELD] as StartTime, [SUM_TEMPLATE]
FROM [DTDATA]
[DTJOIN]
WHERE  (1=1) [JOINFILTERS] {1} AND {2}
GROUP BY [DTFIELDGROUPING]
", "''" + GetDestKey(filters) + "''", filterDTFilterSrc, "[FROM_2]");

            if (absolute)
            {
                resultQuery = string.Format(@"
SELECT TopKey, StartTime, SUM(TotalBytes) AS TotalBytes
FROM 
(
    {0}
) A
GROUP BY StartTime, TopKey WITH ROLLUP
HAVING StartTime IS NOT NULL
", resultQuery);
            }

            resultQuery = ApplyNativeFilter(resultQuery, filters);
            resultQuery = resultQuery.Replace("[SUM_TEMPLATE]", "SUM(TotalBytes) AS TotalBytes");
            resultQuery = resultQuery.Replace("[DTDATA]", SqlTemplates.GetDetailInnerTopXxSelect());

            NativeFilterInfo nativeFilterInfo = new NativeFilterInfo(NativeFilterType);
            string finalizedQuery = SqlTemplates.FinalizeDetailQuery(resultQuery,
@"
-- Transferred Bytes/Packets Detail Report
-- [DTFILTERSID]

[INNERQUERY]

SELECT FlowStats.TopKey AS TopKey, StartTime, SUM(TotalBytes) AS TotalBytes FROM
    [DTDUMPEDTABLE]
AS FlowStats
GROUP BY FlowStats.TopKey, StartTime
ORDER BY StartTime

[DTDETAILDUMPTEARDOWN]
", "TopKey bigint", filters, nativeFilterInfo);

            return finalizedQuery;
        }

        #region Native Filter

        private string ApplyNativeFilter(string innerQuery, IFilterCollection filters)
        {
            string sourceKey = GetSourceKey(filters);
            string destKey = GetDestKey(filters);

            string filterFrom1 = conversationType == ConversationType.Conversation
                ? $"SourceIPSort = {sourceKey} AND DestIPSort = {destKey}"
                : $"SourceAS = {sourceKey} AND DestAS = {destKey}";

            string filterFrom2 = conversationType == ConversationType.Conversation
                ? $"DestIPSort = {sourceKey} AND SourceIPSort = {destKey}"
                : $"DestAS = {sourceKey} AND SourceAS = {destKey}";

            string resultQuery = innerQuery.Replace("[FROM_1]", filterFrom1);
            resultQuery = resultQuery.Replace("[FROM_2]", filterFrom2);
            return resultQuery;
        }

        #endregion

        #region overridden methods

        void PopulateCustomArguments(Dictionary<string, string> customArguments)
        {
            string conversationTypeStr;
            int convType;
            if (customArguments.TryGetValue("ConversationType", out conversationTypeStr) && int.TryParse(conversationTypeStr, out convType))
            {
                conversationType = (ConversationType)convType;
            }
            else
            {
                throw new ArgumentNullException("ConversationType");
            }

            if ((convType != 1) && (convType != 2))
            {
                throw new ArgumentException("ConversationType should be 1 or 2 for Conversation or ASConversation!");
            }         
        }

        protected override string BuildDetailQuery(IFilterCollection filters, bool includeAbsolute, bool tx, bool rx, ArrayList ids, Dictionary<string, string> customArguments)
        {
            PopulateCustomArguments(customArguments);

            return BuildDetailDataQuery(filters, ids, includeAbsolute);
        }

        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, Dictionary<string, string> customArguments, bool isAbsolute, string topKey)
        {
            PopulateCustomArguments(customArguments);
            return BuildUnifiedQuery(filters, count, isAbsolute, topKey);
        }

        #endregion
    }
}
