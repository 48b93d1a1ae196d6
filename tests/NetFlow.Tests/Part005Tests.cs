/*
 * Tests the reporting library's SQL text generation without running any query. The CBQoS,
 * conversation, IP-group and unique-visitor DALs build top and detail queries from a filter
 * collection; FilterSqlBuilder turns single filters into WHERE, JOIN and temp-table SQL; the
 * search DAL checks strings per field and builds its query; AggregationHelper picks sum clauses
 * and decides whether preaggregated tables can answer. Filters parses a web filter id and gives it
 * a one-hour database period from Start. AssertComplete checks that generated text keeps no
 * placeholders. The aggregation test swaps AggregationHelper's static DAL properties for its own
 * classes and puts the originals back in a finally block.
 */
extern alias Reporting005;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ValteMex.Netflow.Reporting.Common.Filters;
using Xunit;
using Reporting = Reporting005::ValteMex.Netflow.Reporting;
using ReportingDAL = Reporting005::ValteMex.Netflow.Reporting.ReportingDAL;
using Search = Reporting005::ValteMex.Netflow.Reporting.DAL;
using Sql = Reporting005::ValteMex.Netflow.Reporting.Filters.SQL;

namespace NetFlow.Tests
{
    public class Part005Tests
    {
        /// <summary>
        /// Fixed start time, so the expected SQL can hold literal timestamps. Filters and most
        /// tests use the hour that follows it.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2026, 12, 1, 10, 0, 0);

        /// <summary>The host's collection: the web filter id and the period as the database reads it.</summary>
        private static IFilterCollection Filters(string filterId, int sampleMinutes = 15)
        {
            // The filter id is parsed with the reporting assembly's name provider and parser,
            // which the extern alias selects.
            var filters = new UniversalFilterCollection(filterId, Reporting005::ValteMex.Netflow.Reporting.Filters.FiltersNameProvider.Instance, FiltersParser.Instance);
            // Replaces any parsed period. The first flag true makes the end bound inclusive
            // (StartTime <= end), as the search query shows. The last flag false keeps these
            // collections off the preaggregated path, which the aggregation test relies on.
            filters.PeriodFilter = new TimePeriodDbFilter(Start, Start.AddHours(1), sampleMinutes, true, false);
            return filters;
        }

        /// <summary>No token left, no format hole, parentheses paired.</summary>
        private static void AssertComplete(string sql)
        {
            // An upper-case bracketed token such as [TOPCLAUSE] means a template placeholder was
            // never substituted.
            Assert.DoesNotMatch(new Regex(@"\[[A-Z_0-9()]+\]"), sql);
            // A leftover {0}-style hole means a string.Format argument was never applied.
            Assert.DoesNotMatch(new Regex(@"\{\d\}"), sql);
            // Only the counts are compared, not the nesting order.
            Assert.Equal(sql.Count(c => c == '('), sql.Count(c => c == ')'));
        }

        /// <summary>
        /// Interface 12, class map 7 and egress direction, with 5-minute samples so the sample
        /// count in the detail query can be checked.
        /// </summary>
        [Fact]
        public void CbqosTopAndDetailQueriesFromFilters()
        {
            var dal = new ReportingDAL.CBQoSDAL();
            // StatsID is required: the last assertion shows an empty dictionary is refused.
            var args = new Dictionary<string, string> { { "StatsID", "cbQosCMPostPolicyByte64" } };
            IFilterCollection filters = Filters("I:12;CM:7;FD:Egress", 5);

            // The period reaches the top query as a DATEDIFF in seconds, and the filters become
            // AND terms: Egress appears as Direction=2. The stats name is written inside the
            // N'...' dynamic command, so its quotes come out doubled.
            string top = dal.GetTopQuery(filters, 10, true, true, args, false, null);
            Assert.Contains("SET @cmd = @cmd + N'TOP 10';", top);
            Assert.Contains("DATEDIFF(second, '2026-12-01T10:00:00', '2026-12-01T11:00:00')", top);
            Assert.Contains("@End >= s.StartDate  AND p.PolicyID=7 AND p.Direction=2  AND p.InterfaceID IN (12) AND d.StatsName=N''cbQosCMPostPolicyByte64'' ", top);
            Assert.DoesNotContain("[TOPCLAUSE]", top);

            // Sample count is minutes over sample length plus one: 60 / 5 + 1 = 13 rows for the
            // hour. The ArrayList ids become PolicyID IN (3,4).
            string detail = dal.GetDetailQuery(filters, true, false, true, new ArrayList { 3, 4 }, args);
            Assert.Contains("(DATEDIFF(minute, '2026-12-01T10:00:00', '2026-12-01T11:00:00')/5) +1", detail);
            Assert.Contains("AND p.Direction=1  AND p.InterfaceID IN (12) AND p.PolicyID IN ( 3,4 )", detail);
            Assert.Contains("SET @cmd = @cmd + N' WITH ROLLUP HAVING StartTime IS NOT NULL'", detail);
            // A top count of -1 leaves out the TOP clause entirely.
            Assert.Equal(-1, dal.GetTopQuery(filters, -1, true, true, args, false, null).IndexOf("N'TOP"));
            Assert.Throws<ArgumentException>(() => dal.GetTopQuery(filters, 10, true, true, new Dictionary<string, string>(), false, null));
        }

        [Fact]
        public void ConversationIPGroupAndUniqueVisitorQueriesAreComplete()
        {
            var conversation = new ReportingDAL.ConversationTotalBytesDAL();
            // ConversationType "1" is accepted; "2" is refused with ArgumentException at the end
            // of this block.
            var type = new Dictionary<string, string> { { "ConversationType", "1" } };
            // As the web generation sends it (its period as the database reads it), read back as a clone is.
            var sent = new UniversalFilterCollection("C:167772161-167772162;N:5;T:2026-12-01T10:00:00~2026-12-01T11:00:00,15,1,0;P:6;L1:US;FD:Both",
                Reporting005::ValteMex.Netflow.Reporting.Filters.FiltersNameProvider.Instance, FiltersParser.Instance);
            // The ",15,1,0" tail of the T: filter makes the parser build a database period rather
            // than a UI one.
            Assert.IsType<TimePeriodDbFilter>(sent.PeriodFilter);
            // Queries are built from the clone, so the clone must keep the period and every
            // filter.
            var filters = (IFilterCollection)sent.Clone();
            string top = conversation.GetTopQuery(filters, 10, true, true, type, false, "167772161");
            AssertComplete(top);
            Assert.Contains("@Nodes = '5'", top);
            // The C: pair maps its first id to SourceIPSort and its second to DestIPSort. The
            // period is inclusive at both ends, and quotes are doubled because the text sits
            // inside a dynamic SQL string.
            Assert.Contains("WHERE  (StartTime >= ''2026-12-01T10:00:00'' AND StartTime <= ''2026-12-01T11:00:00'') AND  (NodeID=5) AND  (  Protocol  = 6  )  AND (SourceIPSort = 167772161 AND DestIPSort = 167772162)", top);
            Assert.Contains("LEFT JOIN IP2Country AS SourceCorrelation", top);
            // The L1:US country filter is applied to the destination correlation join.
            Assert.Contains("DestCorrelation.CountryCode  LIKE  ''US''", top);
            // The last GetTopQuery argument becomes a TopKey filter.
            Assert.Contains("AND (TopKey = ''167772161'')", top);
            string detail = conversation.GetDetailQuery(filters, true, true, true, new ArrayList(), type);
            AssertComplete(detail);
            // Line endings are normalised on both sides, so the check holds on any platform.
            Assert.Contains("CREATE TABLE #DetailDump\r\n(\r\n    TopKey bigint,".Replace("\r\n", Environment.NewLine), detail.Replace("\r\n", Environment.NewLine));
            // Day length in minutes over the 15-minute sample: 1440 / 15 = 96.
            Assert.Contains("(1440 / 15)", detail);
            Assert.Throws<ArgumentException>(() => conversation.GetTopQuery(filters, 10, true, true, new Dictionary<string, string> { { "ConversationType", "2" } }, false, null));

            var groups = new ReportingDAL.IPGroupsDAL();
            // The ~ prefix excludes groups 3 and 4, as the NOT IN against #Groups below shows.
            // FD:Ingress sends the interface filter to InterfaceIDRx.
            IFilterCollection grouped = Filters("G:~3,4;I:12;FD:Ingress");
            // With the sixth argument true, the query asks for one row more than requested (5 + 1
            // = 6) and keeps a ROLLUP row. With it false, the selection WHERE GroupID IS NULL is
            // absent.
            string groupsTop = groups.GetTopQuery(grouped, 5, true, true, null, true, null);
            AssertComplete(groupsTop);
            Assert.Contains("SELECT TOP 6 GroupID", groupsTop);
            Assert.Contains("GROUP BY GroupID WITH ROLLUP", groupsTop);
            Assert.Contains("INSERT INTO #Groups SELECT IPAddressGroupID FROM IPAddressGroups WHERE IPAddressGroupID IN (3,4)", groupsTop);
            Assert.Contains("AND IPAddressGroupID IN (SELECT IPAddressGroupID FROM #Groups)) AND Groups.IPAddressGroupID NOT IN (SELECT IPAddressGroupID FROM #Groups))", groupsTop);
            Assert.Contains("(InterfaceIDRx IN (12))", groupsTop);
            Assert.Contains("AND TopXXTable.InterfaceID = 12", groupsTop);
            Assert.Contains("DROP TABLE #Groups", groupsTop);
            Assert.DoesNotContain("WHERE GroupID IS NULL", groups.GetTopQuery(grouped, 5, true, true, null, false, null));
            // Detail ids go to TopXXTable.GroupID IN (...), and no second groups join is added.
            string groupsDetail = groups.GetDetailQuery(grouped, false, false, true, new ArrayList { 3 }, null);
            AssertComplete(groupsDetail);
            Assert.Contains("WHERE (TopXXTable.GroupID IN (3))", groupsDetail);
            Assert.DoesNotContain("Groups2", groupsDetail);

            var visitors = new ReportingDAL.UniqueVisitorsDAL();
            IFilterCollection nodeOnly = Filters("N:5;FD:Both");
            // A node-only filter still needs the Interfaces join, aliased NodeInterfaces.
            string visitorsTop = visitors.GetTopQuery(nodeOnly, 10, true, true, null, false, "x");
            AssertComplete(visitorsTop);
            Assert.Contains("N'Unique Visitors' AS Caption", visitorsTop);
            Assert.Contains("LEFT JOIN Interfaces AS NodeInterfaces", visitorsTop);
            AssertComplete(visitors.GetDetailQuery(nodeOnly, false, true, true, new ArrayList(), null));
            // The detail id list must not be null; callers with no ids pass an empty ArrayList.
            Assert.Throws<ArgumentNullException>(() => visitors.GetDetailQuery(nodeOnly, false, true, true, null, null));
        }

        [Fact]
        public void FilterSqlBuilderGivesTheSqlOfEachFilterType()
        {
            var np = Reporting005::ValteMex.Netflow.Reporting.Filters.FiltersNameProvider.Instance;
            // A port with the .T suffix matches TCP or protocol 0, and a bare port matches TCP or
            // UDP. Ports of different entries are ORed.
            Assert.Equal(" ( ((SourcePort  =  22  OR  DestPort  =  22 )AND (Protocol = 6 OR Protocol = 0)) OR ((SourcePort  =  80  OR  DestPort  =  80 )AND (Protocol = 6 OR Protocol = 17)) ) ",
                Sql.FilterSqlBuilder.GetSqlWhere(new ApplicationFilter("A:22.T,80", np)));
            // The Tx form of an excluded port tests only SourcePort, with <>.
            Assert.Equal(" ( ((SourcePort  <>  22 )) ) ", Sql.FilterSqlBuilder.GetSqlWhereTx(new ApplicationFilter("A:~22", np)));
            // The excluded entry -1 expands into enabled service ports and enabled multi-port
            // applications, on both source and destination.
            Assert.StartsWith(" ( (SourcePort IN (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1)  AND DestPort IN (",
                Sql.FilterSqlBuilder.GetSqlWhere(new ApplicationFilter("A:~-1", np)));
            // The Rx form of an excluded endpoint tests only DestIPSort.
            Assert.Equal(" (DestIPSort NOT IN (1,2)) ", Sql.FilterSqlBuilder.GetSqlWhereRx(new EndpointFilter("E:~1,2", np)));
            // Domain filters need the post-DNS correlation joins that GetSqlJoin returns below.
            Assert.Equal(" (  (SourceCorrelation.Domain  LIKE  'a.com'  OR  DestCorrelation.Domain  LIKE  'a.com') ) ", Sql.FilterSqlBuilder.GetSqlWhere(new DomainFilter("D:a.com", np)));
            Assert.Contains("FlowCorrelationPostDNS AS DestCorrelation", Sql.FilterSqlBuilder.GetSqlJoin(new DomainFilter("D:a.com", np)));
            Assert.Equal(" (ToS NOT IN (8)) ", Sql.FilterSqlBuilder.GetSqlWhere(new TypeOfServiceFilter("TS:~8", np)));
            Assert.Equal(" (SourceAS IN (100,200) OR DestAS IN (100,200)) ", Sql.FilterSqlBuilder.GetSqlWhere(new AutonomousSystemFilter("S:100,200", np)));
            // A conversation pair between two autonomous systems matches either direction.
            Assert.Equal(" ((SourceAS = 1 AND DestAS = 2) OR (SourceAS = 2 AND DestAS = 1)) ", Sql.FilterSqlBuilder.GetSqlWhere(new AutonomousSystemConversationFilter("ASC:1-2", np)));
            // Excluded protocols become <> terms joined by AND.
            Assert.Equal(" (  Protocol  <> 6  AND  Protocol  <> 17  ) ", Sql.FilterSqlBuilder.GetSqlWhere(new ProtocolFilter("P:~6,17", np)));
            // With the first flag false, the period end is exclusive (<), unlike the inclusive
            // form used by Filters.
            Assert.Equal(" (StartTime >= '2026-12-01T10:00:00' AND StartTime < '2026-12-01T10:15:00')", Sql.FilterSqlBuilder.GetSqlWhere(new TimePeriodDbFilter(Start, Start.AddMinutes(15), 15, false, false)));
            // Both-direction flow and class-map filters add no WHERE text, so the concatenation is
            // empty.
            Assert.Equal(string.Empty, Sql.FilterSqlBuilder.GetSqlWhere(new FlowDirectionFilter("FD:Both")) + Sql.FilterSqlBuilder.GetSqlWhere(new CBQoSClassMapFilter("CM:3", np)));
            var groups = new IPAddressGroupFilter("G:3", np);
            var native = new Reporting.Filters.NativeFilterInfo("Groups", "Groups", typeof(IPAddressGroupFilter));
            // Group membership is tested by an address range inside EXISTS over enabled groups.
            Assert.Contains("EXISTS (SELECT 1 FROM IPAddressGroups g WHERE g.Enabled=1 AND g.IPAddressGroupID IN (3) AND DestIPSort BETWEEN", Sql.FilterSqlBuilder.GetSqlWhere(groups));
            Assert.StartsWith("\r\nCREATE TABLE #Groups".Replace("\r\n", Environment.NewLine), Sql.FilterSqlBuilder.GetSqlTempTableDeclaration(groups, native).Replace("\r\n", Environment.NewLine));
            // Only filters backed by a temp table get a DROP; a protocol filter gets an empty
            // string.
            Assert.Equal("DROP TABLE #Groups", Sql.FilterSqlBuilder.GetSqlTempTableDrop(groups, native));
            Assert.Equal(string.Empty, Sql.FilterSqlBuilder.GetSqlTempTableDrop(new ProtocolFilter("P:6", np), native));
            // A period type that is not the database one is refused with
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Sql.FilterSqlBuilder.GetSqlWhere(new TimePeriodUiFilterStub()));
        }

        [Fact]
        public void SearchValidatesStringsPerFieldAndBuildsItsQuery()
        {
            var search = new Search.SearchDAL();
            string message;
            // Each refusal returns false and sets a message for the user.
            Assert.False(search.ValidateSearch("Hostname", "", out message));
            Assert.Equal("Enter a search string.", message);
            // Spaces around the % signs still count as wildcards only.
            Assert.False(search.ValidateSearch("Hostname", " %% ", out message));
            Assert.Equal("The search string cannot consist of wildcards only.", message);
            Assert.False(search.ValidateSearch("Owner", "x", out message));
            Assert.Equal("Unknown search field 'Owner'.", message);
            // An IP range is accepted even when its bounds come in descending order.
            Assert.True(search.ValidateSearch("IPAddress", "10.0.0.9 - 10.0.0.1", out message));
            Assert.True(search.ValidateSearch("IPAddress", "10.0.%", out message));
            // An apostrophe is accepted in a domain search.
            Assert.True(search.ValidateSearch("Domain", "o'neil%", out message));
            Assert.True(search.ValidateSearch("Port", "8%", out message));
            // A port search needs digits, optionally with wildcards.
            Assert.False(search.ValidateSearch("Port", "http", out message));
            Assert.StartsWith("A port search takes a port number", message);

            // The search string is passed as the @SearchStr parameter, not inlined. The period
            // with the inclusive flag is appended inside the dynamic SQL.
            string query = new ReportingDAL.SearchApplicationsActionDAL().BuildQuery("Port", "80", new TimePeriodDbFilter(Start, Start.AddHours(1), 15, true, false), false);
            Assert.Contains("WHERE Port LIKE @SearchStr", query);
            Assert.Contains("AND  (StartTime >= ''2026-12-01T10:00:00'' AND StartTime <= ''2026-12-01T11:00:00'')';", query);
            Assert.DoesNotContain("NetFlowSearchByPort", query);
        }

        [Fact]
        public void AggregationClausesAndThePreaggregatedTableDecision()
        {
            IFilterCollection filters = Filters("N:5;FD:Ingress");
            // With an Ingress filter, the ingress totals sum Tx and Rx, and the egress totals are
            // the constant 0.
            Assert.Equal("\r\nTotalInTxBytes + TotalInRxBytes AS TotalBytesIngress,\r\n0 AS TotalBytesEgress,\r\nTotalInTxPackets + TotalInRxPackets AS TotalPacketsIngress,\r\n0 AS TotalPacketsEgress,".Replace("\r\n", Environment.NewLine),
                Reporting.AggregationHelper.BuildTopSumClause(filters, true, true).Replace("\r\n", Environment.NewLine));
            // The second argument picks the Tx column (true) or the Rx column (false) under the
            // direction filter.
            Assert.Equal("TotalInTxBytes", Reporting.AggregationHelper.SumBytesClause(filters, true, false));
            Assert.Equal("TotalInRxPackets", Reporting.AggregationHelper.SumPacketsClause(filters, false, false));
            Assert.True(Reporting.AggregationHelper.IsTopXXTablesCapableFilters(Filters("N:5")));
            // Adding a protocol filter makes the collection unfit for the TopXX tables.
            Assert.False(Reporting.AggregationHelper.IsTopXXTablesCapableFilters(Filters("N:5;P:6")));
            // The top count comes from the TopCount entry; a missing entry is an
            // ArgumentException.
            Assert.Equal(25, Reporting.AggregationHelper.GetTopCountFromCustomArguments(new Dictionary<string, string> { { "TopCount", "25" } }));
            Assert.Throws<ArgumentException>(() => Reporting.AggregationHelper.GetTopCountFromCustomArguments(new Dictionary<string, string>()));

            // The last period flag true makes this collection eligible for the preaggregated data.
            var aggregated = new UniversalFilterCollection("N:5", null, FiltersParser.Instance);
            aggregated.PeriodFilter = new TimePeriodDbFilter(Start, Start.AddHours(1), 15, true, true);
            // Saved so the finally block can restore the static DALs for other tests.
            var entities = Reporting.AggregationHelper.AggregatedEntityDAL;
            var settings = Reporting.AggregationHelper.SettingsDAL;
            try
            {
                Reporting.AggregationHelper.AggregatedEntityDAL = new Aggregated();
                Reporting.AggregationHelper.SettingsDAL = new Settings();
                // Both asked periods lie inside the stored range of Start-1h to Start+1h. A top of
                // 10 fits the 10 stored, and 11 does not.
                Assert.True(Reporting.AggregationHelper.CanQueryPreaggregatedData(Endpoints, aggregated, 10));
                Assert.False(Reporting.AggregationHelper.CanQueryPreaggregatedData(Endpoints, aggregated, 11));
                Assert.False(Reporting.AggregationHelper.CanQueryPreaggregatedData(Endpoints, filters, 10));
                // Starting two hours back is before the oldest stored data, and ending two hours
                // ahead is after the newest, so both are refused.
                Assert.False(Reporting.AggregationHelper.CanQueryPreaggregatedDataCommon(Start.AddHours(-2), Start));
                Assert.False(Reporting.AggregationHelper.CanQueryPreaggregatedDataCommon(Start, Start.AddHours(2)));
            }
            finally
            {
                Reporting.AggregationHelper.AggregatedEntityDAL = entities;
                Reporting.AggregationHelper.SettingsDAL = settings;
            }
        }

        private const ValteMex.Orion.NetFlow.Interfaces.AggregatedEntity Endpoints = ValteMex.Orion.NetFlow.Interfaces.AggregatedEntity.Endpoints;

        /// <summary>Aggregated data from an hour before Start to an hour after it, top 10 stored.</summary>
        private sealed class Aggregated : ValteMex.Orion.NetFlow.Interfaces.IAggregatedEntityDAL
        {
            /// <summary>
            /// Ten top rows stored for Endpoints, none for any other entity.
            /// </summary>
            public int GetTopFlushingCountForEntity(string entityName) { return entityName == "Endpoints" ? 10 : 0; }
            /// <summary>
            /// Writes nothing and reports failure.
            /// </summary>
            public bool SetTopFlushingCountForEntity(string entityName, int value, bool logToEventLog) { return false; }
            /// <summary>
            /// The stored data spans one hour either side of Start.
            /// </summary>
            public DateTime OldestEntityAge(ValteMex.Orion.NetFlow.Interfaces.AggregatedEntity entity) { return Start.AddHours(-1); }
            public DateTime NewestEntityAge(ValteMex.Orion.NetFlow.Interfaces.AggregatedEntity entity) { return Start.AddHours(1); }
        }

        /// <summary>Aggregated tables in use, the TopXX aggregation off.</summary>
        private sealed class Settings : ValteMex.Netflow.Common.IGlobalSettingsDAL
        {
            /// <summary>
            /// Only EnableTopXXTablesUsage reads "True"; every other key reads "0".
            /// </summary>
            public string GetGlobalSetting(string keyName, bool cached) { return keyName == "EnableTopXXTablesUsage" ? "True" : "0"; }
        }

        /// <summary>A period the database side does not know (the web's own period type).</summary>
        private sealed class TimePeriodUiFilterStub : ITimePeriodFilter
        {
            /// <summary>
            /// Only the type matters here: FilterSqlBuilder refuses it before reading any member,
            /// so the members return fixed values and Include and Exclude do nothing.
            /// </summary>
            public DateTime StartTime { get { return Start; } }
            public DateTime EndTime { get { return Start; } }
            public bool IsViewDefinition { get { return false; } }
            public string FilterID { get { return "T:x"; } }
            public string[] FilterIDs { get { return new string[0]; } }
            public bool IsExclusive { get { return false; } }
            public bool RequiresCorrelationJoin { get { return false; } }
            public string Prefix { get { return "T:"; } }
            public bool IsBidirectional { get { return false; } }
            public void Include(string[] ids) { }
            public void Exclude(string[] ids) { }
            public string GetName(string id) { return id; }
        }
    }
}
