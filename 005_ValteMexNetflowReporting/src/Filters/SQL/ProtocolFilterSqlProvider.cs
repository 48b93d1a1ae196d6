/*
 * Builds one Protocol comparison per id. Convert.ToInt32 makes each id a number before it reaches
 * the SQL, so a non-numeric id throws FormatException instead of entering the text. Being unsided,
 * the filter adds nothing to the Tx or Rx conditions.
 */
using System;
using System.Linq;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Reporting.Filters.SQL
{
    /// <summary>Protocols "P:6,17": " (  Protocol  = 6  OR  Protocol  = 17  ) "; exclusive "&lt;&gt;" joined with AND.</summary>
    internal class ProtocolFilterSqlProvider : FilterSqlProviderBase
    {
        protected override bool IsSided { get { return false; } }

        protected override string Where(INetflowFilter filter, bool tx, bool rx)
        {
            string comparison = filter.IsExclusive ? " <> " : " = ";
            return " ( " + string.Join(filter.IsExclusive ? " AND " : " OR ",
                filter.FilterIDs.Select(p => " Protocol " + comparison + Convert.ToInt32(p) + " ")) + " ) ";
        }
    }
}
