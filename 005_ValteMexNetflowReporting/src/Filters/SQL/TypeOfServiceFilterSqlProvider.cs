using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>Types of service "TS:0,8": the ToS column, which has no sides.</summary>
    internal class TypeOfServiceFilterSqlProvider : FilterSqlProviderBase
    {
        protected override bool IsSided { get { return false; } }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return InList(Numbers(filter), filter.IsExclusive, "ToS", null);
        }
    }
}
