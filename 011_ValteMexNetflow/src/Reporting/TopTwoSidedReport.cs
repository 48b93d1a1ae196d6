/*
 * Builds a two-level query for a node's top-N report. Each selected side becomes an inner grouped
 * SELECT over the node's NetflowDetail view. The sides are joined with UNION ALL and adapted for
 * the summary tables. The outer query then sums per key, keeps the top rows by bytes and returns
 * them. A subclass supplies the columns, joins and row factory. The base Load runs CreateQuery and
 * then LoadFromDataReader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Base of the top-N reports over both sides of a flow: the receiving (destination) side,
    /// the transmitting (source) side or both, summed per key in the outer query.
    /// </summary>
    public abstract class TopTwoSidedReport : TopObjectsReport
    {
        private long _totalBytes;
        private long _totalPackets;
        private readonly bool _rx;
        private readonly bool _tx;

        protected TopTwoSidedReport() { }

        protected TopTwoSidedReport(int rowCount, FilterCollection filters, bool rx, bool tx)
        {
            // _rx and _tx must be set before Load, because Load calls CreateQuery, which reads
            // them to choose the sides.
            _rx = rx;
            _tx = tx;
            Load(rowCount, filters);
        }

        public override long TotalBytes { get { return _totalBytes; } }
        public override long TotalPackets { get { return _totalPackets; } }

        /// <summary>The selected key columns of one side, e.g. "DestIPSort AS IPSort".</summary>
        protected abstract string GetSideColumns(bool destination);
        protected abstract string GetSideGroupBy(bool destination);
        /// <summary>The outer query's key columns, joins and GROUP BY, around "FROM ( inner ) AS FlowStats".</summary>
        protected abstract string OuterColumns { get; }
        protected abstract string OuterJoinAndGroupBy { get; }
        protected abstract INetflowReportRow CreateRow(IDataRecord record, long totalBytes, long totalPackets);

        protected virtual string GetJoin(FilterCollection filters)
        {
            return filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty;
        }

        protected override string CreateQuery(int rowCount, FilterCollection filters)
        {
            var inner = new StringBuilder();
            // The destination (receive) side comes first, then the source (transmit) side.
            foreach (bool destination in new[] { true, false })
            {
                if (destination ? !_rx : !_tx)
                    continue;
                // UNION ALL keeps identical rows from the two sides. For example, 100 bytes sent
                // and 50 received by the same key still sum to 150 in the outer GROUP BY.
                if (inner.Length > 0)
                    inner.Append(" UNION ALL ");
                inner.Append(" SELECT SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, ").Append(GetSideColumns(destination));
                inner.Append(" FROM NetflowDetail_").Append(filters.NetflowSource.NodeID).Append(GetJoin(filters));
                inner.Append(" WHERE ").Append(filters.FilterSQL);
                inner.Append(" GROUP BY ").Append(GetSideGroupBy(destination));
            }

            var sql = new StringBuilder();
            // rowCount here is the limit Load passes: 100 under absolute percentages, otherwise
            // the caller's row count.
            sql.Append(" SELECT TOP ").Append(rowCount);
            sql.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, ").Append(OuterColumns).Append(" FROM ( ");
            sql.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(inner.ToString(), filters));
            sql.Append(" ) AS FlowStats ").Append(OuterJoinAndGroupBy);
            sql.Append(" ORDER BY SUM(TotalBytes) DESC ");
            return sql.ToString();
        }

        /// <summary>Every row adds to the totals; only the first rowCount rows become report rows.</summary>
        protected override void LoadFromDataReader(IDataReader reader, int rowCount)
        {
            int row = 0;
            while (reader.Read())
            {
                long bytes = Convert.ToInt64(reader["TotalBytes"]);
                long packets = Convert.ToInt64(reader["TotalPackets"]);
                _totalBytes += bytes;
                _totalPackets += packets;
                // With rowCount 10 and 100 rows read, rows 0 to 9 become report rows, but all 100
                // add to the totals.
                if (row++ < rowCount)
                    Add(CreateRow(reader, bytes, packets));
            }
        }

        protected static KeyValuePair<string, object> Value(string name, object value)
        {
            // A database null becomes an empty string.
            return new KeyValuePair<string, object>(name, value == DBNull.Value ? string.Empty : value);
        }
    }
}
