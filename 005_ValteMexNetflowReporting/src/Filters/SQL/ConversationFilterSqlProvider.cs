using System.Collections.Generic;
using System.Linq;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>Conversations "C:a-b": the flows between the two endpoints, either way.</summary>
    internal class ConversationFilterSqlProvider : FilterSqlProviderBase
    {
        protected override bool IsSided { get { return false; } }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return Pairs(((ConversationFilter)filter).Conversations, filter.IsExclusive, "SourceIPSort", "DestIPSort");
        }

        /// <summary>" ((s = a AND d = b) OR (s = b AND d = a) OR ...) ", NOT (...) when exclusive.</summary>
        internal static string Pairs(IEnumerable<KeyValuePair<string, string>> pairs, bool exclusive, string source, string dest)
        {
            IEnumerable<string> tests = pairs.Select(p => string.Format("({0} = {2} AND {1} = {3}) OR ({0} = {3} AND {1} = {2})",
                source, dest, long.Parse(p.Key), long.Parse(p.Value)));
            return (exclusive ? " NOT (" : " (") + string.Join(" OR ", tests) + ") ";
        }
    }
}
