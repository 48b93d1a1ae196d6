using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>The flow direction adds no condition: the collection's Ingress/Egress choose the interface columns.</summary>
    internal class FlowDirectionFilterSqlProvider : FilterSqlProviderBase
    {
        protected override bool IsSided { get { return false; } }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return string.Empty;
        }
    }
}
