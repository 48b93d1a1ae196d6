/*
 * Filter on two-character country codes, as in "L1:US,DE", named by the provider; it reports
 * needing the correlation join. The prefix letter may be L or l.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class CountryFilter : NetflowFilterBase
    {
        public CountryFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[Ll]1:~?[(\-)|(A-Z)]{2}(,[(\-)|(A-Z)]{2})*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "L1:"; } }

        public override string GetName(string id)
        {
            return FiltersNameProvider.GetCountryName(id);
        }

        public override bool RequiresCorrelationJoin { get { return true; } }
    }
}
