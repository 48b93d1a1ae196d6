/*
 * Builds T-SQL text for protocol traffic reports. It produces two kinds of result: a ranked list
 * of protocols by bytes and packets, and per-protocol byte totals over time. ProtocolsDAL fills
 * nested string templates in stages and leaves {0}/{1} tokens in the text for
 * TimePeriodSettingsHelper.FormatQueryForRetentionExtended to fill. On the last interval of a
 * period, the batch stores the top protocols in a table variable, returns them, and then returns
 * detail rows limited to those protocols. On earlier intervals, only a detail query is built,
 * limited to caller-supplied protocol IDs. AsyncTopProtocolsResult ties an asynchronous run of
 * such a batch to the TopProtocols and ProtocolDetail tables.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections;


namespace ValteMex.Netflow.Reporting.ReportingDAL
{
	public class ProtocolsDAL : ReportingDALBase
	{
        /// <summary>
        /// Outer detail wrapper. {0} holds one or more inner detail selects, joined by UNION ALL
        /// when loading by intervals, which are summed again per protocol and start time. {1}
        /// writes the filter ID into a SQL comment line.
        /// </summary>
        private const string PROTOCOL_DETAIL_OUTER = @"
-- Protocol Detail Report
-- {1}
SELECT FlowStats.Protocol AS Protocol, StartTime, SUM(TotalBytes) AS TotalBytes FROM (
    {0}
) AS FlowStats
GROUP BY FlowStats.Protocol, StartTime
ORDER BY StartTime
";

        private const string PROTOCOL_DETAIL = @"
SELECT Protocol, {0} AS StartTime, SUM(TotalBytes) AS TotalBytes FROM {1}
{2}
WHERE {3}
GROUP BY Protocol, StartTime
";

        /// <summary>
        /// Used when loading by intervals. {0} is a quoted constant start time, so every row of one
        /// select carries the same StartTime. {3} receives the protocol subquery.
        /// </summary>
        private const string PROTOCOL_DETAIL_INTERVAL_INNER = @"  
    SELECT Protocol, {0} AS StartTime, SUM(TotalBytes) AS TotalBytes FROM {1}
    {2}
    WHERE Protocol IN ({3}) AND {4}
    GROUP BY Protocol, StartTime
";

        /// <summary>
        /// Used for sampled data. {0} is a time-bucket expression, and the GROUP BY repeats that
        /// expression so rows inside one bucket merge.
        /// </summary>
        private const string PROTOCOL_DETAIL_INNER = @"  
    SELECT Protocol, {0} AS StartTime, SUM(TotalBytes) AS TotalBytes FROM {1}
    {2}
    WHERE Protocol IN ({3}) AND {4}
    GROUP BY Protocol, {0}
";

        /// <summary>
        /// {1} is either empty or WITH ROLLUP, and {2} is the TOP row count. The LEFT join keeps
        /// protocols that have no TransportProtocols row, leaving their name null.
        /// </summary>
        private const string PROTOCOL_TOP_OUTER_FIRST_TIME = @"
-- Top XX Protocols
-- {3}
SELECT Protocol, ProtocolName, TotalBytes, TotalPackets FROM
(
    SELECT TOP {2} 
            FlowStats.Protocol AS Protocol
            , SUM(FlowStats.TotalBytes) AS TotalBytes
            , SUM(FlowStats.TotalPackets) AS TotalPackets
    FROM (
        {0}
    ) AS FlowStats
    GROUP BY FlowStats.Protocol {1}
    ORDER BY SUM(FlowStats.TotalBytes) DESC, FlowStats.Protocol
) AS FlowStats2
LEFT OUTER JOIN TransportProtocols ON FlowStats2.Protocol = TransportProtocols.ProtocolID
";

        private const string PROTOCOL_TOP_OUTER = @"
-- Top XX Protocols
-- {1}
SELECT Protocol, ProtocolName, TotalBytes, TotalPackets FROM
(
    SELECT 
            FlowStats.Protocol AS Protocol
            , SUM(FlowStats.TotalBytes) AS TotalBytes
            , SUM(FlowStats.TotalPackets) AS TotalPackets
    FROM (
        {0}
    ) AS FlowStats
    GROUP BY FlowStats.Protocol 
) AS FlowStats2
LEFT OUTER JOIN TransportProtocols ON FlowStats2.Protocol = TransportProtocols.ProtocolID
ORDER BY FlowStats2.TotalBytes DESC, FlowStats2.Protocol
";

        private const string PROTOCOL_TOP_INNER = @"
    SELECT SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, Protocol
    FROM {0}
    {1}
    WHERE {2}
    GROUP BY Protocol
";
        private const string PROTOCOL_ASYNC_BATCH = @"
DECLARE @TopProtocols TABLE
(
    Protocol int,
    ProtocolName varchar(50),
    TotalBytes bigint,
    TotalPackets bigint
)

INSERT INTO @TopProtocols
{0}

SELECT * FROM @TopProtocols ORDER BY TotalBytes DESC

{1}
";

		public static string GetProtocolName( int protocol )
		{
			return GetProtocolName( protocol, false );
		}

		/// <summary>
		/// Runs two scalar lookups, one for the name and one for the description. A null or empty
		/// name yields a fallback, so protocol 99 gives "Protocol 99". Otherwise it returns the
		/// name alone when shortName is set, or "name : desc".
		/// </summary>
		public static string GetProtocolName( int protocol, bool shortName )
		{
            string sql = "SELECT ProtocolName FROM TransportProtocols WHERE ProtocolID=" + protocol;
            string name = (string) GetSingleParameter(sql);
            string desc = (string) GetSingleParameter("SELECT ProtocolDesc FROM TransportProtocols WHERE ProtocolID=" + protocol);

			if( name == null || name == String.Empty )
			{
				return "Protocol " + protocol;
			}
			else if( shortName )
			{
				return name;
			}
			else
			{
				return string.Format( "{0} : {1}", name, desc );
			}
		}

        static private string BuildTopProtocolsQuery(int count, FilterCollection filters)
        {
            // On the last interval (Interval equals IntervalsCount), the ranking uses the
            // whole-period filter, while earlier intervals rank only the current interval. The
            // doubled braces leave a literal {1} token in the result.
            string innerFilter = filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount ?
                string.Format("{0} {{1}}", filters.FilterSQL) :
                string.Format("{0} {{1}}", filters.GetIntervalFilterSQL());

            string correlationJoin = string.Format("{0}", filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty);
            var sortCorrelationJoin = correlationJoin;
            // With absolute percentages, ROLLUP adds a grand-total row whose sum is the largest,
            // so it sorts first. TOP is raised by one to still keep count protocols, so count 10
            // gives TOP 11.
            bool addRollup = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute;
            // Passing "{0}" keeps the table placeholder in the text for
            // FormatQueryForRetentionExtended to fill.
            var innerQuery = string.Format(PROTOCOL_TOP_INNER,
                                                        "{0}",
                                                        sortCorrelationJoin,
                                                        innerFilter);
            string rollup = addRollup ? " WITH ROLLUP " : string.Empty;

            return string.Format(PROTOCOL_TOP_OUTER_FIRST_TIME,
                                  TimePeriodSettingsHelper.FormatQueryForRetentionExtended(
                                                innerQuery,
                                                filters),
                                  rollup,
                                  addRollup ? count + 1 : count,
                                  filters.FilterID);
        }

        static private string BuildAsyncBatch(int count, FilterCollection filters, ArrayList ids)
        {
            string innerQuery, outerQuery;

            string correlationJoin = string.Format("{0}", filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty);
            var sortCorrelationJoin = correlationJoin;

            bool byIntervals = FilterCollection.LoadByIntervals("TopXXProtocols", filters.TurnOnProgressiveCharts);
            string groupByTimePeriod,detailInner, filter;
            // By intervals, each row is stamped with the interval's start time as a quoted
            // literal. Otherwise, rows are grouped into buckets whose width comes from the
            // period's sample minutes.
            if (byIntervals)
            {
                groupByTimePeriod = "'" + filters.GetIntervalStartTime() + "'";
                detailInner = PROTOCOL_DETAIL_INTERVAL_INNER;
                filter = string.Format("{0} {{1}}", filters.GetIntervalFilterSQL());
            }
            else
            {
                groupByTimePeriod = string.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));
                detailInner = PROTOCOL_DETAIL_INNER;
                filter = string.Format("{0} {{1}}", filters.FilterSQL);
            }

            // If we're not at the last interval, don't join to the top XX protocols
            // Just query those protocols
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                // Replaces the filter chosen above. With an empty ids list, GetTopFilter adds
                // nothing, so every protocol matching the interval filter is returned. This branch
                // has no @TopProtocols, so it uses the plain PROTOCOL_DETAIL template.
                filter = string.Format("{0} {{1}}", filters.GetIntervalFilterSQL() + GetTopFilter(ids));
                innerQuery = string.Format(PROTOCOL_DETAIL,
                                            groupByTimePeriod,
                                            "{0}",
                                            sortCorrelationJoin,
                                            filter);
                innerQuery = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(innerQuery, filters);
                return string.Format(PROTOCOL_DETAIL_OUTER, innerQuery, filters.FilterID);
            }

            // From here, Interval is at least IntervalsCount. The top query and the detail query
            // run in one batch, and the detail selects use @TopProtocols as their IN list.
            string topQuery = BuildTopProtocolsQuery(count, filters);
            string innerSelect = "SELECT Protocol FROM @TopProtocols";

           

            innerQuery = string.Format(detailInner,
                                        groupByTimePeriod,
                                        "{0}",
                                        sortCorrelationJoin,
                                        innerSelect,
                                        filter
        );
            innerQuery = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(innerQuery, filters);

            if (byIntervals)
            {
                // The previous interval's rows go through the same template with their own start
                // time and filter. They are then appended to the current rows by UNION ALL, so the
                // outer select sums both per protocol and start time.
                string previousIntervalFilter = string.Format("{0} {{1}}", filters.GetPreviousIntervalFilterSQL());

                string previousQuery =string.Format(detailInner,
                                    "'" + filters.GetPreviousIntervalStartTime() + "'",
                                    "{0}",
                                    sortCorrelationJoin,
                                    innerSelect,
                                    previousIntervalFilter
                                    );
                previousQuery = TimePeriodSettingsHelper.FormatQueryForRetentionExtended(previousQuery, filters);
                innerQuery = innerQuery + " UNION ALL " + previousQuery;
            }
            outerQuery = string.Format(PROTOCOL_DETAIL_OUTER, innerQuery, filters.FilterID);

            return string.Format(PROTOCOL_ASYNC_BATCH, topQuery, outerQuery);
        }

        protected override string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx)
        {
            return BuildTopProtocolsQuery(count, filters);
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx)
        {
            // An empty ids list means that a batch for an earlier interval applies no protocol
            // restriction.
            return BuildAsyncBatch(count, filters, new ArrayList());
        }

        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, ArrayList ids)
        {
            return BuildAsyncBatch(count, filters, ids);
        }

        static private string GetTopFilter(ArrayList ids)
        {
            // Builds a "P:"-prefixed comma list for ProtocolFilter, so ids 6 and 17 give "P:6,17".
            // The Count check ensures the trailing-comma removal always has a character to drop.
            // The result starts with " AND " because it is appended to an existing filter.
            if (ids.Count > 0)
            {
                StringBuilder protocolIDs = new StringBuilder();

                protocolIDs.Append("P:");
                foreach (object topID in ids)
                {
                    protocolIDs.Append(topID.ToString());
                    protocolIDs.Append(",");
                }
                // Remove trailing comma
                protocolIDs.Remove(protocolIDs.Length - 1, 1);
                ProtocolFilter protocolFilter = new ProtocolFilter(protocolIDs.ToString());
                return " AND " + protocolFilter.FilterSQL(true, true);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Top and detail tables of the dataset that correspond to the two result sets of the
        /// batch.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopProtocols;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ProtocolDetail;
        }

        protected override IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context)
        {
            return new AsyncTopProtocolsResult(conn, cmd, result, context);
        }
    }


    /// <summary>
    /// Carries the connection, command and pending async result of a protocol batch. It supplies
    /// the same two dataset tables as ProtocolsDAL for the base class to use.
    /// </summary>
    public class AsyncTopProtocolsResult : AsyncNTABase
    {
        public AsyncTopProtocolsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res):base (conn, cmd, res){}
        public AsyncTopProtocolsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context):base(conn, cmd, res, context){}

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopProtocols;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ProtocolDetail;
        }
    }
}
