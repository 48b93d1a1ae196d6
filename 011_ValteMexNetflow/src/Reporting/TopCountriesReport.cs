/*
 * Builds a two-sided top report that groups flows by country. The destination flag picks the
 * DestCorrelation or SourceCorrelation columns and grouping for a side. The outer query regroups
 * FlowStats by code and name, and each record becomes a row with its totals, code, country and
 * name.
 */
using System.Data;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Top countries of a node: destinations (rx), sources (tx) or both, by the country of the
    /// address. Rows: CountryCode, Country.
    /// </summary>
    public class TopCountriesReport : TopTwoSidedReport
    {
        protected TopCountriesReport() { }

        public TopCountriesReport(int rowCount, FilterCollection filters, bool rx, bool tx)
            : base(rowCount, filters, rx, tx)
        {
        }

        /// <summary>The country tables of both sides are always joined.</summary>
        protected override string GetJoin(FilterCollection filters)
        {
            // Both side methods below name the DestCorrelation and SourceCorrelation aliases, and
            // nothing else in this class puts them into the query.
            return filters.GetCorrelationJoin("CountryCode");
        }

        protected override string GetSideColumns(bool destination)
        {
            // Either side is aliased to CountryCode and Country, so the outer FlowStats columns
            // read the same names whichever side ran.
            return destination ? "DestCorrelation.CountryCode AS CountryCode, DestCorrelation.Country AS Country"
                               : "SourceCorrelation.CountryCode AS CountryCode, SourceCorrelation.Country AS Country";
        }

        protected override string GetSideGroupBy(bool destination)
        {
            return destination ? "DestCorrelation.CountryCode, DestCorrelation.Country" : "SourceCorrelation.CountryCode, SourceCorrelation.Country";
        }

        protected override string OuterColumns { get { return "FlowStats.CountryCode, FlowStats.Country"; } }
        protected override string OuterJoinAndGroupBy { get { return " GROUP BY FlowStats.CountryCode, FlowStats.Country "; } }

        protected override INetflowReportRow CreateRow(IDataRecord record, long totalBytes, long totalPackets)
        {
            // The Country column fills both the Country and the Name values.
            return new ValuesReportRow(totalBytes, totalPackets, Value("CountryCode", record["CountryCode"]), Value("Country", record["Country"]), Value("Name", record["Country"]));
        }
    }
}
