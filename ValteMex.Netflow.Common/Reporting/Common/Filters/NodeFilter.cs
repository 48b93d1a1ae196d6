/*
 * A source filter for exactly one node; its pattern allows one number and no "~", so it is never
 * exclusive.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class NodeFilter : NetflowFilterBase, INetflowSourceFilter
    {
        public NodeFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[nN]:\d+$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "N:"; } }

        public override string GetName(string id)
        {
            // Needs a name provider to give the node name.
            return FiltersNameProvider.LookupNodeName(long.Parse(id));
        }

        public long NodeID { get { return long.Parse(ids[0]); } }
        /// <summary>
        /// Changing the id list always throws NotImplementedException.
        /// </summary>
        public override void Include(string[] newIds) { SingleIdOnly(); }
        public override void Exclude(string[] newIds) { SingleIdOnly(); }
    }
}
