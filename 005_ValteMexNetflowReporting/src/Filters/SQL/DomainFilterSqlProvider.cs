using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>
    /// Domains "D:example.com" of the endpoints, through the resolved names (FlowCorrelationPostDNS) joined as
    /// SourceCorrelation and DestCorrelation (a filter that needs the correlation join).
    /// </summary>
    internal class DomainFilterSqlProvider : FilterSqlProviderBase
    {
        internal const string PostDnsJoin = @"
    LEFT OUTER JOIN FlowCorrelationPostDNS AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort
    LEFT OUTER JOIN FlowCorrelationPostDNS AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort";

        public override string GetSqlJoin()
        {
            return PostDnsJoin;
        }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return CountryFilterSqlProvider.Like(filter, tx, rx, "Domain");
        }
    }
}
