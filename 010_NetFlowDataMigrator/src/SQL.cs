/*
 * Builds the T-SQL text for each migration step as plain strings, which MigrationEngine runs one
 * batch at a time. The node id, summary level and interval are ints placed with string.Format, so
 * a node id also names its table: node 7 reads and writes NetFlowDetail_7. FlowStats rows with CL
 * = 0 go to the detail tables, and CL 1 to 3 go to NetFlowSummary1 to NetFlowSummary3. Every row's
 * Interval comes from dbo.GetIntervalIndex with 15, the same bucket width GetInterval uses in C#.
 */
namespace NetFlowDataMigrator
{
    static class SQL
    {
        public static string SmallestDateForNode(int nodeId)
        {
            // This takes the minimum across every CL level for the node, not only the detail rows.
            return string.Format(@"Select min(DateTime) From FlowStats Where NodeID={0}", nodeId);
        }

        public static string SmallestDate()
        {
            return @"Select min(DateTime)
                     From FlowStats";
        }

        public static string SelectUniqueInterfaceIds()
        {
            // UNION removes duplicates between the receive and transmit columns as well, so an id
            // found in both appears once.
            return @"Select distinct InterfaceIDRx as InterfaceID 
                From flowstats
                UNION 
                Select distinct InterfaceIDTx as InterfaceID
                From flowstats";
        }

        public static string CreateDetailsTable(int nodeId)
        {
            // The IF NOT EXISTS guard lets this run again for a node whose table already exists.
            // The table is clustered on Interval.
            return string.Format(@"
                IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[NetFlowDetail_{0}]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                    CREATE TABLE dbo.NetFlowDetail_{0} (
                        Interval int NOT NULL, 
                        StartTime smalldatetime NOT NULL, 
                        NodeID int NOT NULL,
                        SourceIPSort bigint NOT NULL,
                        SourcePort int NOT NULL,
                        DestIPSort bigint NOT NULL,
                        DestPort int NOT NULL,
                        InterfaceIDRx int NOT NULL,
                        InterfaceIDTx int NOT NULL,
                        Protocol tinyint NOT NULL,
                        TotalPackets real NOT NULL,
                        TotalBytes real NOT NULL,
                        ToS int)

                    CREATE CLUSTERED INDEX [IX_Interval] ON [dbo].[NetFlowDetail_{0}] 
                    (
                        [Interval] ASC
                    )
                END", nodeId);
        }

        public static string MigrateDetailFlows(int nodeId)
        {
            // The column list leaves out ToS, which is nullable, so migrated detail rows get NULL
            // there.
            return string.Format(@"
                INSERT INTO [dbo].[NetFlowDetail_{0}]
                    (Interval, StartTime, NodeID, SourceIPSort, SourcePort, DestIPSort, DestPort,
                     InterfaceIDRx, InterfaceIDTx, Protocol, TotalPackets, TotalBytes)
                SELECT
	                dbo.GetIntervalIndex(Datetime, 15) as Interval,
	                DateTime AS StartTime,
	                NodeID AS NodeID,
	                SourceIPSort AS SourceIPSort,
	                SourcePort as SourcePort,
	                DestIPSort AS DestIPSort,
	                DestPort as DestPort,
	                InterfaceIDRx as InterfaceIDRx,
	                InterfaceIDTx as InterfaceIDTx,
	                Protocol as Protocol,
	                TotalPackets as TotalPackets,
	                TotalBytes as TotalBytes
                FROM [dbo].[FlowStats]
                WHERE NodeID={0}
                  AND CL = 0 ", nodeId);
        }

        public static string DeleteExistingDetailFlows(int nodeId)
        {
            // The range runs from the interval of the node's earliest detail row to that of its
            // latest. If the node has no CL = 0 rows, both bounds are NULL, the comparisons are
            // never true, and nothing is deleted.
            return string.Format(@"
                Delete from NetFlowDetail_{0} 
                Where Interval >= (select dbo.GetIntervalIndex(min(DateTime), 15) from FlowStats where CL = 0 and NodeID = {0} )
                and Interval <= (select dbo.GetIntervalIndex(max(DateTime), 15) from FlowStats where CL = 0 and NodeID = {0} )", nodeId);
        }

        public static string DistinctNodes()
        {
            return @"Select distinct NodeID
                    from FlowStats";
        }

        public static string MigrateSummaryFlows(int summaryLevel)
        {
            // With no column list, the target table's columns must be in this same order, with RC
            // landing in the fourth-from-last column.
            return string.Format(@"
                INSERT INTO [dbo].[NetFlowSummary{0}]
                SELECT
	                dbo.GetIntervalIndex(Datetime, 15) as Interval,
	                DateTime AS StartTime,
	                NodeID AS NodeID,
	                SourceIPSort AS SourceIPSort,
	                SourcePort as SourcePort,
	                DestIPSort AS DestIPSort,
	                DestPort as DestPort,
	                InterfaceIDRx as InterfaceIDRx,
	                InterfaceIDTx as InterfaceIDTx,
	                Protocol as Protocol,
	                TotalPackets as TotalPackets,
	                TotalBytes as TotalBytes,
	                RC as TotalFlows,
	                Pps as Pps,
	                Bps as Bps
                FROM [dbo].[FlowStats]
                WHERE CL = {0} ", summaryLevel);
        }

        public static string DeleteExistingSummaryFlows(int summaryLevel)
        {
            // This uses the same bounded delete as the detail version, scoped by CL instead of
            // node, and deletes nothing when the level has no rows.
            return string.Format(@"
                Delete From NetFlowSummary{0} 
                Where Interval >= (select dbo.GetIntervalIndex(min(DateTime), 15) from FlowStats where CL = {0} )
                and Interval <= (select dbo.GetIntervalIndex(max(DateTime), 15) from FlowStats where CL = {0} )", summaryLevel);
        }

        public static string UpdateDetailState(int nodeId, int interval)
        {
            // This updates the node's state row if one exists and inserts it otherwise, so each
            // node keeps one row.
            return string.Format(@"
                if exists (Select 1 from NetFlowDetailState where NodeId = {0} )
                   update NetFlowDetailState set LastIntervalProcessed = {1} where NodeId = {0}
                else
                   insert into NetFlowDetailState (NodeID, LastIntervalProcessed) values ({0}, {1})", nodeId, interval);
        }

        public static string UpdateSummaryState(int interval)
        {
            // Clearing the table first leaves exactly one row, with the hourly and daily markers
            // set to the same interval.
            return string.Format(@"
                delete from NetflowSummaryState 
                insert into NetflowSummaryState (LastHourlyInterval, LastDailyInterval) values ({0}, {0})", interval);
        }

        public static string UpdateNetFlowSources()
        {
            // Only ids not already in NetFlowSources are inserted, so running it again adds
            // nothing for ids it already added.
            return @"
                insert into NetFlowSources (InterfaceId)
                select InterfaceId
                from (
			                select distinct InterfaceIDRx as InterfaceID 
			                from flowstats
			                union 
			                select distinct InterfaceIDTx as InterfaceID
			                from flowstats
		                 ) a
                where a.InterfaceId not in ( SELECT InterfaceId FROM NetFlowSources )";
        }

        public static string HasFlowStatsTable()
        {
            // This returns a single 1 or 0 row, which DatabaseHasFlowStatsTable reads as a scalar.
            return @"
                if exists (SELECT 1 FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[FlowStats]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
	                select 1
                else
	                select 0";
        }
        
        public static string HasNetFlowSourcesTable()
        {
            return @"
                if exists ( SELECT 1 FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[NetFlowSources]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
	                select 1
                else
	                select 0";
        }

        public static string RemoveFlowStats()
        {
            // Both statements go in one batch with no separator but a space, truncating first and
            // then dropping the table.
            return "Truncate table FlowStats " +
                   "Drop table FlowStats";
        }
    }
}
