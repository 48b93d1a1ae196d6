/*
 * Exercises the reporting layer. Filter collections are parsed from ID strings into normalized
 * IDs, SQL and correlation joins. Time periods (relative, named and absolute) are checked with
 * their validation. Report classes are tested loading from data readers and building T-SQL or
 * SWQL, with an async runner fed by a stubbed query handler, alongside the async result manager,
 * the limitation manager's cache and dataset helpers that zero-fill detail tables. Protected
 * members are reached through small subclasses and private ones by reflection. Static state is
 * shared across tests: the connection-string variable, the settings and detail-view caches seeded
 * by NodeFiveFilters, InformationServiceProxy.QueryHandler (reset in finally) and
 * AsyncResultManager's store, which uses keys prefixed p011.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValteMex.InformationService;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.Reporting;
using ValteMex.Netflow.Web.Reporting.Filters;
using Xunit;
using Common = ValteMex.Netflow.Reporting.Common;
using FilterCollection = ValteMex.Netflow.Reporting.FilterCollection;
using WebDAL = ValteMex.Netflow.Web.Reporting.ReportingDAL;

namespace NetFlow.Tests
{
    public class Part011Tests
    {
        [Fact]
        public void FilterCollectionFromFilterIdGivesSqlJoinAndIdBack()
        {
            // Parts are separated by ';', each a key prefix and its values; as the SQL below
            // shows, '~' before 22 turns it into an exclusion (SourcePort <> 22).
            var filters = new ValteMex.Netflow.Reporting.FilterCollection("N:5;A:~22.T,80;L1:US;T:Last 15 Minutes", false);

            // The ID comes back with its keys in alphabetical order (A, L1, N, T), whatever order
            // they were given in.
            Assert.Equal("A:~22.T,80;L1:US;N:5;T:Last 15 Minutes", filters.FilterID);
            string sql = filters.FilterSQL;
            // The time condition opens the SQL and the node condition closes it, so the SQL order
            // differs from the ID order.
            Assert.StartsWith(" (StartTime >= '", sql);
            Assert.Contains("SourcePort  <>  22", sql);
            Assert.Contains("SourceCorrelation.CountryCode  LIKE  'US'", sql);
            Assert.EndsWith(" AND  (NodeID=5)", sql);
            // The country condition names SourceCorrelation, the alias for IP2Country that the
            // correlation join supplies.
            Assert.True(filters.RequiresCorrelationJoin);
            Assert.Contains("IP2Country AS SourceCorrelation", filters.GetCorrelationJoin());

            // Exclude adds a ToS key written with '~', and Include adds a value to the existing A
            // key.
            filters.Exclude("TS:", new[] { "8" });
            filters.Include("A:", new[] { "80" });
            Assert.Contains("TS:~8", filters.FilterID);
            Assert.Contains("ToS NOT IN (8)", filters.FilterSQL);
            // The constructor can reject an ID outright: this one throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new ValteMex.Netflow.Reporting.FilterCollection("A:80;T:Today", false));
        }

        [Fact]
        public void TimePeriodsParseNamesTitlesAndValidate()
        {
            var period = new TimePeriod("Last 5 Hours");
            // A relative period spans exactly its length: here 5 hours between start and end.
            Assert.Equal(TimeSpan.FromHours(5), period.EndTime - period.StartTime);
            Assert.Equal(DateTime.Today, new TimePeriod("Today").StartTime);
            // An absolute period is written as start~end.
            var absolute = new TimePeriod("2024-03-01 10:00~2024-03-01 12:00");
            Assert.Equal(new DateTime(2024, 3, 1, 12, 0, 0), absolute.EndTime);
            // The SQL uses ISO 8601 timestamps with seconds, and its end bound is exclusive (<).
            Assert.Equal(" (StartTime >= '2024-03-01T10:00:00' AND StartTime < '2024-03-01T12:00:00')",
                new TimePeriodFilter("T:2024-03-01 10:00~2024-03-01 12:00").FilterSQL(true, true));

            var now = new DateTime(2024, 3, 15, 10, 30, 0);
            // The clock is passed in as a delegate so that the test fixes now: 10:30 minus 5 hours
            // gives a start of 05:30.
            var last = new TimePeriodUiFilter("T:Last 5 Hours", () => now);
            Assert.Equal(now.AddHours(-5), last.StartTime);
            Assert.Equal("Last 5 Hours", last.PeriodNameTitle);
            var today = new TimePeriodUiFilter("T:Today", () => now);
            Assert.Equal(now.Date, today.StartTime);
            Assert.Equal("Today", today.PeriodNameTitle);
            // Parse also accepts the ISO form with 'T', and gives a non-relative period of 2 hours
            // here.
            var abs = TimePeriodUiFilter.Parse("2024-03-01T10:00:00~2024-03-01T12:00:00");
            Assert.False(abs.IsRelative);
            Assert.Equal(TimeSpan.FromHours(2), abs.TimeRange);
            // An unrecognized period name raises its own exception type rather than a generic one.
            Assert.Throws<TimePeriodUiInvalidPeriodNameException>(() => TimePeriodUiFilter.Parse("Next Week"));

            // The validator takes strings formatted for the current culture ("d" and "t"), so they
            // are formatted here. A start on 2 March after an end on 1 March at the same time is
            // invalid.
            string date = new DateTime(2024, 3, 2).ToString("d"), earlier = new DateTime(2024, 3, 1).ToString("d");
            string time = new DateTime(2024, 3, 1, 10, 0, 0).ToString("t");
            Assert.False(TimePeriodValidator.ValidateAbsoluteTimePeriod(date, time, earlier, time).IsValid);
        }

        /// <summary>
        /// The subclass exists only to reach the protected LoadFromDataReader.
        /// </summary>
        private class EndpointsReportUnderTest : TopEndpointsReport
        {
            public void Load(IDataReader reader, int rowCount) { LoadFromDataReader(reader, rowCount); }
        }

        [Fact]
        public void TopEndpointsReportLoadsRowsAndTotalsFromReader()
        {
            var table = new DataTable();
            table.Columns.Add("TotalBytes", typeof(long));
            table.Columns.Add("TotalPackets", typeof(long));
            table.Columns.Add("IPSort", typeof(long));
            table.Columns.Add("Hostname", typeof(string));
            // IPSort is the address as a number: 10×16777216 + 1 = 167772161 gives 10.0.0.1. The
            // hostname is DBNull.
            table.Rows.Add(300L, 3L, 167772161L, DBNull.Value);
            table.Rows.Add(100L, 1L, 167772162L, "b.example");

            var report = new EndpointsReportUnderTest();
            // With a row count of 1 only the first row is kept, yet the totals cover both rows:
            // 300+100 = 400 bytes and 3+1 = 4 packets.
            report.Load(table.CreateDataReader(), 1);

            Assert.Equal(1, report.RowCount);
            Assert.Equal(400, report.TotalBytes);
            Assert.Equal(4, report.TotalPackets);
            INetflowReportRow row = report.Single();
            Assert.Equal("10.0.0.1", row["IPAddress"]);
            // A missing hostname falls back to the IP address text.
            Assert.Equal("10.0.0.1", row["Hostname"]);

            var filters = new ValteMex.Netflow.Reporting.FilterCollection("I:12;T:2024-03-01 10:00~2024-03-01 12:00", false);
            // BuildTopQuery is private, so it is invoked by reflection with the filters, a top
            // count of 5 and two flags.
            string top = (string)typeof(ValteMex.Netflow.Reporting.ReportingDAL.CBQoSDAL).GetMethod("BuildTopQuery", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new ValteMex.Netflow.Reporting.ReportingDAL.CBQoSDAL { StatsId = "cbQosCMDropByte64" }, new object[] { filters, 5, false, true });
            Assert.Contains("SELECT TOP 5 p.PolicyID AS ClassID", top);
            // A stats row is selected when its date range overlaps the period (period start <=
            // EndDate and period end >= StartDate). I:12 becomes the interface condition.
            Assert.Contains("WHERE '2024-03-01T10:00:00' <= s.EndDate AND '2024-03-01T12:00:00' >= s.StartDate  AND d.StatsName = N'cbQosCMDropByte64' AND p.InterfaceID = 12 AND p.Direction = 1", top);
        }

        private class ApplicationsReportUnderTest : TopApplicationsReport
        {
            /// <summary>
            /// Exposes the protected CreateQuery with 5 as its first argument.
            /// </summary>
            public string Query(FilterCollection filters) { return CreateQuery(5, filters); }
        }

        // The SQL generation's period rules read node 5's oldest detail interval (an hour ago) and the summary
        // periods; here as their caches hold them after one read.
        private static FilterCollection NodeFiveFilters(int startHoursAgo, int endHoursAgo)
        {
            // Points at port 1 on loopback with a 1-second timeout, so any query that does reach
            // the database fails quickly.
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false");
            // StoreValue(name, value) is called by reflection on the static settings cache, so the
            // settings are read from the cache without a database.
            object cache = typeof(ValteMex.Netflow.Common.GlobalSettingsDALCached).GetField("cache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            foreach (var setting in new[] { new[] { "RetainCompressedDataInDays", "30" }, new[] { "CollapseTrigger2InHours", "24" }, new[] { "CollapseTrigger3InDays", "3" }, new[] { "PercentagesCalculationType", "Relative" } })
                cache.GetType().GetMethod("StoreValue").Invoke(cache, setting);
            Type views = typeof(ValteMex.Netflow.Reporting.DAL.NetFlowDetailViewsDAL);
            object record = Activator.CreateInstance(views.GetNestedType("DetailViewRecord", System.Reflection.BindingFlags.NonPublic));
            // Node 5's oldest detail interval is set an hour back, and LastUpdate is set to now so
            // the record counts as just read.
            record.GetType().GetField("OldestValidInterval").SetValue(record, TimePeriodSettingsHelper.GetInterval(DateTime.Now.AddHours(-1)));
            record.GetType().GetField("LastUpdate").SetValue(record, DateTime.Now);
            ((IDictionary)views.GetField("_viewIntervals", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))[5L] = record;
            string format = "yyyy-MM-dd HH:mm";
            // Builds "N:5;T:start~end" at minute precision. For example, (48, 0) covers the last
            // two days: an hour of detail plus summaries.
            return new FilterCollection("N:5;T:" + DateTime.Now.AddHours(-startHoursAgo).ToString(format) + "~" + DateTime.Now.AddHours(-endHoursAgo).ToString(format), false);
        }

        [Fact]
        public void TopApplicationsOverDetailAndSummariesIsValidTSql()
        {
            string sql = new ApplicationsReportUnderTest().Query(NodeFiveFilters(48, 0));
            Assert.Contains("NetFlowDetail_5 data", sql);
            Assert.Contains("NetFlowSummary1 data", sql);
            Assert.Contains("NetFlowSummary2 data", sql);
            // The parser takes a union of TOP ... ORDER BY parts inside a derived table, which SQL Server refuses;
            // it applies that rule to a union standing alone, so the union inside FlowStats is parsed on its own too.
            int start = sql.IndexOf("FROM (") + 6;
            foreach (string batch in new[] { sql, sql.Substring(start, sql.LastIndexOf(") AS FlowStats") - start) })
            {
                IList<Microsoft.SqlServer.TransactSql.ScriptDom.ParseError> errors;
                // Each batch is parsed without executing anything, and any syntax problem shows up
                // in errors.
                new Microsoft.SqlServer.TransactSql.ScriptDom.TSql150Parser(false).Parse(new System.IO.StringReader(batch), out errors);
                Assert.Empty(errors);
            }
        }

        private class ConversationsReportUnderTest : TopConversationsReport
        {
            public string Query(FilterCollection filters) { return CreateQuery(5, filters); }
        }

        private class GroupsReportUnderTest : TopIPAddressGroupsReport
        {
            public string Query(FilterCollection filters) { return CreateQuery(5, filters); }
        }

        private class DomainsReportUnderTest : TopDomainsReport
        {
            public string Query(FilterCollection filters) { return CreateQuery(5, filters); }
        }

        [Fact]
        public void TopReportsRankByBytesAndFiltersKeepWhatTheyAreMeantTo()
        {
            FilterCollection filters = NodeFiveFilters(48, 0);
            foreach (string sql in new[] { new ConversationsReportUnderTest().Query(filters), new GroupsReportUnderTest().Query(filters), new DomainsReportUnderTest().Query(filters) })
                Assert.DoesNotContain(", SUM(TotalBytes) DESC", sql);

            // Excluding -1 produces conditions requiring both the source and destination port to
            // be enabled ServicePorts entries.
            string unknown = new ApplicationFilter("A:~-1").FilterSQL(true, true);
            Assert.Contains("SourcePort IN (SELECT Port FROM ServicePorts WHERE Enabled=1", unknown);
            Assert.Contains(" AND DestPort IN (SELECT Port FROM ServicePorts WHERE Enabled=1", unknown);

            var withQuery = new FilterCollection("N:5;T:Last 15 Minutes;FD:Ingress;Q:x");
            // With true, GetFilterID leaves out the time period and the Q key.
            Assert.Equal("N:5;FD:Ingress", withQuery.GetFilterID(true));
            // The collection built by the helper exposes its time period through GetFilter.
            Assert.NotNull(FiltersHelper.CreateFilterCollection("N:5;T:Last 5 Hours;FD:Both").GetFilter<Common.Filters.ITimePeriodFilter>());
        }

        [Fact]
        public void MonthPeriodsStartOnTheFirstOfTheMonth()
        {
            Assert.Equal(new DateTime(2024, 2, 1), new TimePeriodUiFilter("T:Last 2 Months", () => new DateTime(2024, 3, 15, 10, 0, 0)).StartTime);
            // Both month periods start on 1 February: two months back from 15 March, and one month
            // back from midnight on 1 March.
            Assert.Equal(new DateTime(2024, 2, 1), new TimePeriodUiFilter("T:Last 1 Months", () => new DateTime(2024, 3, 1)).StartTime);
        }

        [Fact]
        public void TopReportOverAnOldPeriodRunsItsQuery()
        {
            // The period from 240 to 216 hours ago lies wholly before node 5's hour of detail, so
            // only summary tables appear.
            FilterCollection lastWeek = NodeFiveFilters(24 * 10, 24 * 9);
            Assert.DoesNotContain("NetFlowDetail_5", new ApplicationsReportUnderTest().Query(lastWeek));
            // Only the summaries are read: nothing to look up, the query itself meets the missing server.
            Exception failure = Assert.Throws<Exception>(() => new TopApplicationsReport(5, lastWeek));
            Assert.IsType<System.Data.SqlClient.SqlException>(failure.InnerException);
        }

        [Fact]
        public void WebFiltersGoBetweenNetObjectIdsAndCollections()
        {
            var filters = FiltersHelper.NetObjectIdToFilterCollection("N:5;T:Last 5 Hours;FD:Both");
            Assert.False(filters.IsSummary());
            // The web helper keeps N, T, FD in their given order on the round trip.
            Assert.Equal("N:5;T:Last 5 Hours;FD:Both", FiltersHelper.FilterCollectionToNetObjectId(filters));
            // FD:Both sets both Ingress and Egress.
            Assert.True(filters.Ingress && filters.Egress);

            // The clone is independent: the original's ID is unchanged after the edits below.
            var clone = (Common.Filters.IFilterCollection)filters.Clone();
            clone.Add(new Common.Filters.ProtocolFilter("P:6,17"));
            // Excluding 6 from P:6,17 leaves P:17, and removing FD drops the direction.
            clone.Exclude("P:", new[] { "6" });
            clone.Remove("FD");
            Assert.Equal("N:5;P:17;T:Last 5 Hours", clone.FilterID);
            // Excluding the only remaining value turns the key into an exclusion, P:~17.
            clone.Exclude("P:", new[] { "17" });
            Assert.Equal("N:5;P:~17;T:Last 5 Hours", clone.FilterID);
            Assert.Equal("N:5;T:Last 5 Hours;FD:Both", filters.FilterID);

            // The NSF: prefix marks a summary collection. The ID written back puts T before FD.
            var summary = FiltersHelper.NetObjectIdToFilterCollection("NSF:P:6;FD:Ingress;T:Last 1 Hours");
            Assert.True(summary.IsSummary());
            Assert.True(summary.Ingress && !summary.Egress);
            Assert.Equal("NSF:P:6;T:Last 1 Hours;FD:Ingress", FiltersHelper.FilterCollectionToNetObjectId(summary));
        }

        private class CountriesDALUnderTest : WebDAL.CountriesDAL
        {
            /// <summary>
            /// Exposes the protected query builders with a limit of 10.
            /// </summary>
            public string Top(Common.Filters.IFilterCollection f) { return BuildTopQuery(f, 10, true, false, ""); }
            public string Detail(Common.Filters.IFilterCollection f, ArrayList ids) { return BuildDetailQuery(f, 10, false, true, false, ids, 0); }
        }

        [Fact]
        public void WebDalBuildsSwqlAndAsyncRunnerLoadsTopAndDetail()
        {
            var filters = FiltersHelper.CreateFilterCollection("N:5;T:2024-03-01T10:00:00~2024-03-01T12:00:00;FD:Both");
            var dal = new CountriesDALUnderTest();
            string top = dal.Top(filters);
            // The filter handed to SWQL gains an NSF: prefix, and ",15,1,0" follows the time
            // range.
            Assert.Contains("FROM Orion.NetFlow.CountriesTop(Filter='NSF:N:5;T:2024-03-01T10:00:00~2024-03-01T12:00:00,15,1,0;FD:Both', Limit=10", top);
            Assert.Contains("CountriesDetail(Filter='NSF:N:5;T:", dal.Detail(filters, new ArrayList { "US" }));
            var build = typeof(WebDAL.ReportingDALBase).GetMethod("BuildTopQuery", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Every DAL type tested here builds the same filter argument through the base class's
            // private BuildTopQuery.
            foreach (var other in new WebDAL.ReportingDALBase[] { new WebDAL.HostsDAL(), new WebDAL.DomainsDAL(), new WebDAL.TypesOfServiceDAL(), new WebDAL.AutonomousSystemDAL(), new WebDAL.UniqueVisitorsDAL(), new WebDAL.CBQoSDAL() })
                Assert.Contains("(Filter='NSF:N:5;T:2024-03-01T10:00:00~2024-03-01T12:00:00,15,1,0;FD:Both'", (string)build.Invoke(other, new object[] { filters, 10, true, true, "" }));

            var queries = new List<string>();
            // The stub records each query and returns a top table, or a detail table with
            // StartTime when the query names CountriesDetail.
            InformationServiceProxy.QueryHandler = (query, parameters) =>
            {
                queries.Add(query);
                var table = new DataTable();
                table.Columns.Add("CountryCode", typeof(string));
                if (query.Contains("CountriesDetail"))
                {
                    table.Columns.Add("StartTime", typeof(DateTime));
                    table.Columns.Add("TotalBytes", typeof(long));
                    table.Rows.Add("US", new DateTime(2024, 3, 1, 10, 15, 0), 500L);
                }
                else
                {
                    table.Columns.Add("TotalBytes", typeof(long));
                    table.Rows.Add("US", 500L);
                }
                return table;
            };
            try
            {
                // BeginGetReport returns at once. SpinUntil waits up to 10 seconds for completion.
                var result = (AsyncNTASWQL)dal.BeginGetReport(filters, 10, true, false, false, true);
                Assert.True(System.Threading.SpinWait.SpinUntil(() => result.IsCompleted, TimeSpan.FromSeconds(10)));
                Common.ReportingDS data = result.GetAndEraseData();
                // One top query and one detail query.
                Assert.Equal(2, queries.Count);
                Assert.Equal(1, data.TopCountries.Rows.Count);
                DataRow[] detail = data.CountryDetail.Select("", "StartTime");
                // The 2-hour period is filled at 15-minute steps: 10:00 through 11:45 gives 8
                // rows. The stub's 10:15 row is detail[1], with 500 bytes.
                Assert.Equal(8, detail.Length);
                Assert.Equal(500L, Convert.ToInt64(detail[1]["TotalBytes"]));
                // The data is handed out once: a second GetAndEraseData returns null.
                Assert.Null(result.GetAndEraseData());
            }
            finally
            {
                InformationServiceProxy.QueryHandler = null;
            }
        }

        /// <summary>
        /// A stub that is always complete and records whether Cancel was called.
        /// </summary>
        private class FinishedResult : ValteMex.Netflow.Web.Reporting.IAsyncNTAResult
        {
            public bool Cancelled;
            public Common.ReportingDS GetAndEraseData() { var ds = new Common.ReportingDS(); ds.TopCountries.Columns.Add("CountryCode"); ds.TopCountries.Rows.Add("US"); return ds; }
            public void Cancel() { Cancelled = true; }
            public bool IsCancelled { get { return Cancelled; } }
            public bool IsCompleted { get { return true; } }
            public bool IsDisposed { get { return false; } }
            public int Interval { get { return 0; } }
            public void Dispose() { }
        }

        [Fact]
        public void AsyncResultManagerKeepsMergesAndCleansResults()
        {
            var live = new FinishedResult();
            var idle = new FinishedResult();
            // The number stored with each result comes back as the Value of the pair that
            // RemoveResult returns.
            AsyncResultManager.AddResult(live, "p011-live", 2);
            AsyncResultManager.AddResult(idle, "p011-idle", 0);
            Assert.Same(live, AsyncResultManager.GetResult("p011-live"));

            bool changed;
            // Removing by result name gives the data from GetAndEraseData together with the stored
            // number, and sets changed.
            var removed = AsyncResultManager.RemoveResult("p011-live", "TopXXCountries", out changed);
            Assert.True(changed);
            Assert.Equal(2, removed.Value);
            Assert.Equal(1, removed.Key.TopCountries.Rows.Count);

            AsyncResultManager.MarkResultAsLive("p011-live", true);
            // With a zero age, CleanUp drops and cancels every result not marked live, so only
            // p011-idle goes.
            AsyncResultManager.CleanUp(TimeSpan.Zero, false);
            Assert.True(AsyncResultManager.ExistResult("p011-live"));
            Assert.False(AsyncResultManager.ExistResult("p011-idle"));
            Assert.True(idle.Cancelled);
            // The request is removed from the static store so that other tests do not see it.
            AsyncResultManager.RemoveRequest("p011-live");
        }

        private class LimitationsDALFake : ILimitationsDAL
        {
            /// <summary>
            /// Loads counts the account lookups, so the test can show the manager caches them.
            /// </summary>
            public int Loads;
            public string LastClause;
            public bool TryGetLimitationsForAccount(string accountName, out IList<string> nodeLimitations, out IList<string> interfaceLimitations)
            {
                Loads++;
                nodeLimitations = accountName == "limited" ? new List<string> { "Nodes.Vendor = 'X'" } : new List<string>();
                interfaceLimitations = new List<string>();
                return true;
            }
            public bool IsElementContainedInLimitations(NetworkElementType elementType, int elementId, string limitationsWhereClause)
            {
                LastClause = limitationsWhereClause;
                return elementId == 1;
            }
        }

        [Fact]
        public void LimitationManagerChecksLimitationsThroughItsCache()
        {
            var dal = new LimitationsDALFake();
            var manager = new LimitationManager(dal);
            // An empty account name is refused without a lookup: the total below counts only
            // "admin" and "limited".
            Assert.False(manager.CanUserSeeNode("", 1));
            Assert.True(manager.CanUserSeeNode("admin", 2));
            Assert.True(manager.CanUserSeeNode("limited", 1));
            // Node limitations reach the DAL joined behind a leading " and ".
            Assert.Equal(" and Nodes.Vendor = 'X'", dal.LastClause);
            Assert.False(manager.CanUserSeeNode("limited", 2));
            // Without interface limitations, any interface is visible.
            Assert.True(manager.CanUserSeeInterface("limited", 7));
            // Two loads for four checks: each account is looked up once, then served from the
            // cache.
            Assert.Equal(2, dal.Loads);
        }

        [Fact]
        public void ReportDataSetZeroFillsDetailAndHelperConvertsTotals()
        {
            var ds = new Common.ReportingDS();
            ds.TopHosts.Columns.Add("IPSort", typeof(long));
            ds.TopHosts.Rows.Add(1L);
            ds.TopHosts.Rows.Add(2L);
            // From 10:07 to 11:00 is 53 minutes, so at one-minute steps each of the 2 hosts gets
            // 53 zero rows: 106 in all.
            var period = new TimePeriodUiDbInfo(new DateTime(2024, 3, 1, 10, 7, 0), new DateTime(2024, 3, 1, 11, 0, 0), false);
            var detail = new DataTable();
            detail.Columns.Add("IPSort", typeof(long));
            detail.Columns.Add("StartTime", typeof(DateTime));
            detail.Columns.Add("TotalBytes", typeof(long));
            detail.Rows.Add(1L, new DateTime(2024, 3, 1, 10, 7, 0), 42L);
            DatabaseToDatasetHelper.LoadTopTableAndZeroFillDetailTable(ds.TopHosts.CreateDataReader(), new Common.ReportingDS().TopHosts, ds.HostDetail, period, false, t => true);
            Assert.Equal(2 * 53, ds.HostDetail.Rows.Count);
            // Detail rows replace the zero rows with the same key (IPSort, StartTime) instead of
            // adding rows, so the count stays at 106.
            DatabaseToDatasetHelper.LoadDetailTable(detail.CreateDataReader(), ds.HostDetail);
            Assert.Equal(2 * 53, ds.HostDetail.Rows.Count);
            Assert.Equal(42L, ds.HostDetail.Rows.Find(new object[] { 1L, new DateTime(2024, 3, 1, 10, 7, 0) })["TotalBytes"]);

            var totals = new DataTable();
            totals.Columns.Add("TotalBytes", typeof(long));
            totals.Columns.Add("TotalBytesDecimal", typeof(decimal));
            totals.Rows.Add(0L, 12m);
            totals.Rows.Add(0L, decimal.MaxValue);
            // Each decimal total is copied into TotalBytes. A value beyond the long range becomes
            // long.MaxValue.
            DatabaseToDatasetHelper.ConvertDecimalTotalBytesToLong(totals);
            Assert.Equal(12L, totals.Rows[0]["TotalBytes"]);
            Assert.Equal(long.MaxValue, totals.Rows[1]["TotalBytes"]);
        }
    }
}
