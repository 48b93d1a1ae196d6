/*
 * Restricts flows to one node. NodeID is read from the NodeFilter rather than from FilterIDs, and
 * because the filter is unsided it adds no Tx or Rx condition.
 */
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>The node source "N:5": its flows, whatever their direction.</summary>
    internal class NodeFilterSqlProvider : FilterSqlProviderBase
    {
        protected override bool IsSided { get { return false; } }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            return string.Format(" (NodeID={0})", ((NodeFilter)filter).NodeID);
        }
    }
}
