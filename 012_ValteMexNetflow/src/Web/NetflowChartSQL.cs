using System.Text;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web
{
    /// <summary>
    /// Chart queries of the net objects that are known by a value of the flows (an endpoint, a domain,
    /// a country): received traffic matches the value on the destination side, transmitted traffic on
    /// the source side. "{0}" stands for the detail tables of the period, as FormatQueryForRetention
    /// expects.
    /// </summary>
    internal static class NetflowChartSQL
    {
        /// <summary>The FlowCorrelation joins where the filters (a domain or country key among them) need them.</summary>
        private static string Join(FilterCollection filters)
        {
            return filters.RequiresCorrelationJoin ? filters.GetCorrelationJoin() : string.Empty;
        }

        /// <summary>"Bytes" or "Packets" per time slot: Recv{unit} and Xmit{unit} columns.</summary>
        public static string Traffic(FilterCollection filters, string unit, string recvCondition, string xmitCondition)
        {
            StringBuilder union = new StringBuilder();
            union.AppendFormat(" SELECT StartTime AS DateTime, SUM(Total{0}) AS Recv{0}, NULL AS Xmit{0} FROM {{0}} ", unit);
            union.Append(Join(filters));
            union.AppendFormat(" WHERE ({0}) AND {1} GROUP BY StartTime ", recvCondition, filters.FilterSQL);
            union.Append("\n UNION ALL \n");
            union.AppendFormat(" SELECT StartTime AS DateTime, NULL AS Recv{0}, SUM(Total{0}) AS Xmit{0} FROM {{0}} ", unit);
            union.Append(Join(filters));
            union.AppendFormat(" WHERE ({0}) AND {1} GROUP BY StartTime ", xmitCondition, filters.FilterSQL);

            return string.Format(" SELECT [DateTime], SUM(Recv{0}) AS Recv{0}, SUM(Xmit{0}) AS Xmit{0} FROM ( {1} ) AS FlowStats GROUP BY [DateTime] ORDER BY [DateTime] ",
                unit, TimePeriodSettingsHelper.FormatQueryForRetention(union.ToString(), filters));
        }

        /// <summary>Distinct sources sending to the object per sample slot: a Visitors column.</summary>
        public static string Visitors(FilterCollection filters, string recvCondition)
        {
            string slot = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(filters.Period));
            string inner = string.Format(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, {0} AS DateTime FROM {{0}} {1} WHERE ({2}) AND {3} GROUP BY {0}",
                slot, Join(filters), recvCondition, filters.FilterSQL);
            return string.Format(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( {0} ) AS FlowStats GROUP BY [DateTime] ORDER BY [DateTime] ",
                TimePeriodSettingsHelper.FormatQueryForRetention(inner, filters));
        }
    }
}
