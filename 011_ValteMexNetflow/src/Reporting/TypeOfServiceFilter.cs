/*
 * Turns a "TS:" filter ID into a ToS IN or NOT IN clause and a readable caption listing the
 * service names.
 */
using System.Linq;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>Flows of the given types of service: "TS:0,8" or exclusive "TS:~0".</summary>
    public class TypeOfServiceFilter : Common.Filters.NetflowFilterBase, INetflowFilter
    {
        public TypeOfServiceFilter(string filterID)
            : base(filterID, @"^[tT][sS]:~?\d+(,\d+)*$", null)
        {
        }

        public override string Prefix { get { return "TS:"; } }

        /// <summary>The type of service has no direction.</summary>
        public string FilterSQL(bool ingress, bool egress)
        {
            return ReportingFilterSql.InList(ids, IsExclusive, "ToS", null);
        }

        public string FilterName
        {
            get { return ReportingFilterSql.Names(ids.Select(GetName), IsExclusive, "type of service "); }
        }

        public override string GetName(string id)
        {
            // Each id is parsed as an integer before the name lookup.
            return ReportingDAL.TypesOfServiceDAL.GetTypeOfServiceName(int.Parse(id));
        }
    }
}
