/*
 * A filter on IP address group ids, named through the name provider.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class IPAddressGroupFilter : NetflowFilterBase
    {
        /// <summary>
        /// Matches "G:" or "g:", an optional "~" and one or more comma-separated numbers, e.g.
        /// "G:~3,7".
        /// </summary>
        public IPAddressGroupFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[gG]:~?\d+(,\d+)*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "G:"; } }

        public override string GetName(string id)
        {
            // Needs a name provider; with the default null one this throws.
            return FiltersNameProvider.GetIPAddressGroupName(int.Parse(id));
        }

        /// <summary>The group ids as numbers.</summary>
        public System.Collections.IList Groups { get { return ids.ConvertAll(int.Parse); } }
    }
}
