using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>Autonomous system conversations "ASC:a-b": the flows between the two systems, either way.</summary>
    internal class AutonomousSystemConversationFilterSqlProvider : FilterSqlProviderBase
    {
        protected override bool IsSided { get { return false; } }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return ConversationFilterSqlProvider.Pairs(((AutonomousSystemConversationFilter)filter).Conversations, filter.IsExclusive, "SourceAS", "DestAS");
        }
    }
}
