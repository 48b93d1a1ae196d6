using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>Autonomous systems "S:100,200": the source system on the Tx side, the destination one on the Rx side.</summary>
    internal class AutonomousSystemFilterSqlProvider : FilterSqlProviderBase
    {
        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return InList(Numbers(filter), filter.IsExclusive, tx ? "SourceAS" : null, rx ? "DestAS" : null);
        }
    }
}
