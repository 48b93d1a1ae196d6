/*
 * Filter on autonomous system numbers, such as "S:100,200".
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class AutonomousSystemFilter : NetflowFilterBase
    {
        public AutonomousSystemFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[sS]:~?\d+(,\d+)*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "S:"; } }

        public override string GetName(string id)
        {
            // Digit runs of any length pass the pattern, so an id past the int range makes
            // int.Parse throw.
            return FiltersNameProvider.GetAutonomousSystemName(int.Parse(id));
        }
    }
}
