/*
 * Turns an IP address group filter into a SQL condition and a display name. For each chosen side,
 * the condition checks whether the flow's address lies in the range of an enabled group from the
 * id list. It keeps a flow when any chosen side matches, or with "~" when no chosen side does.
 */
using System.Linq;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>Flows from or to the address ranges of IP address groups: "G:3" or "G:~3,4".</summary>
    public class IPAddressGroupFilter : Common.Filters.NetflowFilterBase, INetflowFilter
    {
        private const string InGroupSql = "EXISTS (SELECT 1 FROM IPAddressGroups g WHERE g.Enabled=1 AND g.IPAddressGroupID IN ({0}) AND {1} BETWEEN g.IPRangeStart AND g.IPRangeEnd)";

        public IPAddressGroupFilter(string filterID)
            : base(filterID, @"^[gG]:~?\d+(,\d+)*$", null)
        {
        }

        public override string Prefix { get { return "G:"; } }

        /// <summary>Ingress tests the source address, egress the destination.</summary>
        public string FilterSQL(bool ingress, bool egress)
        {
            // The constructor's pattern admits only digits between the commas, so the ids join
            // into a plain numeric IN list.
            string list = string.Join(",", ids);
            string not = IsExclusive ? "NOT " : string.Empty;
            string source = ingress ? not + string.Format(InGroupSql, list, "SourceIPSort") : null;
            string dest = egress ? not + string.Format(InGroupSql, list, "DestIPSort") : null;
            // Example: exclusive ids 3,4 with both sides gives (NOT EXISTS(...SourceIPSort...) AND
            // NOT EXISTS(...DestIPSort...)); inclusive joins the same tests with OR.
            return " (" + string.Join(IsExclusive ? " AND " : " OR ", new[] { source, dest }.Where(s => s != null)) + ") ";
        }

        public string FilterName
        {
            get { return ReportingFilterSql.Names(ids.Select(GetName), IsExclusive, "traffic to/from "); }
        }

        public override string GetName(string id)
        {
            return LookupFunctionsDAL.LookupIPAddressGroupName(long.Parse(id));
        }
    }
}
