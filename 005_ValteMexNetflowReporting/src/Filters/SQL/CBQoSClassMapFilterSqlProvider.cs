using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>A class map is no column of the flow tables: the QoS reports apply it themselves (CBQoSDAL).</summary>
    internal class CBQoSClassMapFilterSqlProvider : FilterSqlProviderBase
    {
        protected override bool IsSided { get { return false; } }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return string.Empty;
        }
    }
}
