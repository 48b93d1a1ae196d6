using System;
using System.Text;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>
    /// Countries "L1:US,CA" of the endpoints, through the IP2Country ranges joined as SourceCorrelation and
    /// DestCorrelation (a filter that needs the correlation join).
    /// </summary>
    internal class CountryFilterSqlProvider : FilterSqlProviderBase
    {
        internal const string IP2CountryJoin = @"
    LEFT JOIN IP2Country AS SourceCorrelation WITH(NOLOCK) ON
               SourceCorrelation.Low = ( SELECT Top 1 c.Low FROM dbo.IP2Country c WITH(NOLOCK)
               WHERE c.Low  <= SourceIPSort ORDER BY c.Low DESC)
    LEFT JOIN IP2Country AS DestCorrelation WITH(NOLOCK) ON
               DestCorrelation.Low = ( SELECT Top 1 c.Low FROM dbo.IP2Country c WITH(NOLOCK)
               WHERE c.Low  <= DestIPSort ORDER BY c.Low DESC)";

        public override string GetSqlJoin()
        {
            return IP2CountryJoin;
        }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return Like(filter, tx, rx, "CountryCode");
        }

        /// <summary>
        /// " ( (SourceCorrelation.col LIKE 'x' OR DestCorrelation.col LIKE 'x') OR ... ) "; exclusive: NOT LIKE
        /// joined with AND. Quotes in the values are doubled.
        /// </summary>
        internal static string Like(INetflowFilter filter, bool tx, bool rx, string column)
        {
            string or = filter.IsExclusive ? " AND " : " OR ";
            string op = filter.IsExclusive ? " NOT LIKE " : " LIKE ";
            string sep = string.Empty;
            var sql = new StringBuilder(" ( ");
            foreach (string id in filter.FilterIDs)
            {
                string value = id.Replace("'", "''");
                sql.AppendFormat("{0} (", sep);
                if (tx)
                    sql.AppendFormat("SourceCorrelation.{0} {1} '{2}'", column, op, value);
                if (rx)
                    sql.AppendFormat(" {0} DestCorrelation.{1} {2} '{3}'", tx ? or : string.Empty, column, op, value);
                sql.Append(")");
                sep = or;
            }
            return sql.Append(" ) ").ToString();
        }
    }
}
