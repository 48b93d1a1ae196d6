/*
 * Filter on endpoints given as digit ids, as in "E:12,34"; the name provider maps each id to a
 * hostname.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class EndpointFilter : NetflowFilterBase
    {
        public EndpointFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[eE]:~?\d+(,\d+)*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "E:"; } }

        public override string GetName(string id)
        {
            return FiltersNameProvider.GetHostname(id);
        }
    }
}
