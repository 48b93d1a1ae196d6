using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>Endpoints "E:167772161" (IP sort keys): the source address on the Tx side, the destination on the Rx side.</summary>
    internal class EndpointFilterSqlProvider : FilterSqlProviderBase
    {
        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return InList(Numbers(filter), filter.IsExclusive, tx ? "SourceIPSort" : null, rx ? "DestIPSort" : null);
        }
    }
}
