/*
 * Filter on applications, with IDs like "A:80,-443.U": comma-separated numbers that may be
 * negative and may end in .T or .U, named by the provider.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class ApplicationFilter : NetflowFilterBase
    {
        public ApplicationFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[aA]:~?-?\d+(\.(T|U))?(,-?\d+(\.(T|U))?)*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "A:"; } }

        public override string GetName(string id)
        {
            return FiltersNameProvider.GetApplicationName(id);
        }
    }
}
