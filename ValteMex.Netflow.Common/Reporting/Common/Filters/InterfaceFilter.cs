/*
 * A source filter for exactly one interface, whose id is one number and whose node is looked up
 * through the name provider.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class InterfaceFilter : NetflowFilterBase, INetflowInterfaceFilter
    {
        /// <summary>
        /// The pattern allows one id and no "~", so this filter is never exclusive.
        /// </summary>
        public InterfaceFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[iI]:\d+$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "I:"; } }

        public override string GetName(string id)
        {
            return FiltersNameProvider.LookupInterfaceName(long.Parse(id));
        }

        public long InterfaceID { get { return long.Parse(ids[0]); } }
        /// <summary>The node of the interface, looked up through the name provider.</summary>
        public long NodeID { get { return FiltersNameProvider.LookupNodeIDFromInterfaceID(InterfaceID); } }
        /// <summary>
        /// Changing the id list always throws NotImplementedException through SingleIdOnly.
        /// </summary>
        public override void Include(string[] newIds) { SingleIdOnly(); }
        public override void Exclude(string[] newIds) { SingleIdOnly(); }
    }
}
