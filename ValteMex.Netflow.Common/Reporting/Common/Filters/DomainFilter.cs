/*
 * Filter on domain names of two or more dot-joined labels, as in "D:mail.example.com"; ids display
 * as written, and the filter reports needing the correlation join.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class DomainFilter : NetflowFilterBase
    {
        public DomainFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[dD]:~?[\w-]+(\.[\w-]+)+(,[\w-]+(\.[\w-]+)+)*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "D:"; } }

        public override string GetName(string id)
        {
            return id;
        }

        public override bool RequiresCorrelationJoin { get { return true; } }
    }
}
