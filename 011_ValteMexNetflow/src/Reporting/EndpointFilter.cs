using System.Linq;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>Flows from or to endpoints, by IP sort key: "E:167772161" or exclusive "E:~1,2".</summary>
    public class EndpointFilter : Common.Filters.NetflowFilterBase, INetflowFilter
    {
        public EndpointFilter(string filterID)
            : base(filterID, @"^[eE]:~?\d+(,\d+)*$", null)
        {
        }

        public override string Prefix { get { return "E:"; } }

        /// <summary>Ingress tests the source address, egress the destination.</summary>
        public string FilterSQL(bool ingress, bool egress)
        {
            return ReportingFilterSql.InList(ids, IsExclusive, ingress ? "SourceIPSort" : null, egress ? "DestIPSort" : null);
        }

        public string FilterName
        {
            get { return ReportingFilterSql.Names(ids.Select(GetName), IsExclusive, "traffic to/from "); }
        }

        public override string GetName(string id)
        {
            return LookupFunctionsDAL.LookupHostname(id);
        }
    }
}
