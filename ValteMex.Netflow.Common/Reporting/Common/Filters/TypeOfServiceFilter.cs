/*
 * A filter on type-of-service ids, inclusive or exclusive, with a two-letter "TS:" prefix.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class TypeOfServiceFilter : NetflowFilterBase
    {
        /// <summary>
        /// Each prefix letter may be either case, so "ts:", "Ts:" and "TS:" all parse.
        /// </summary>
        public TypeOfServiceFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[tT][sS]:~?\d+(,\d+)*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "TS:"; } }

        public override string GetName(string id)
        {
            return FiltersNameProvider.GetTypeOfServiceName(int.Parse(id));
        }
    }
}
