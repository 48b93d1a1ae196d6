/*
 * A filter on protocol numbers, inclusive or exclusive ("P:~6,17"), whose ids are named through
 * the name provider.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class ProtocolFilter : NetflowFilterBase
    {
        /// <summary>
        /// The P may be either case.
        /// </summary>
        public ProtocolFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[pP]:~?\d+(,\d+)*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "P:"; } }

        public override string GetName(string id)
        {
            return FiltersNameProvider.GetProtocolName(int.Parse(id));
        }
    }
}
