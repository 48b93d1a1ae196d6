using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>
    /// The interface source "I:12": received on it (InterfaceIDRx, the ingress side, Rx) or sent on it
    /// (InterfaceIDTx, the egress side, Tx).
    /// </summary>
    internal class InterfaceFilterSqlProvider : FilterSqlProviderBase
    {
        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return InList(Numbers(filter), false, rx ? "InterfaceIDRx" : null, tx ? "InterfaceIDTx" : null);
        }
    }
}
