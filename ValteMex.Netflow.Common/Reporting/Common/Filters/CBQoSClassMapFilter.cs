/*
 * Filter on one class map, "CM:123", whose pattern admits no list and no '~'; Include and Exclude
 * defer to SingleIdOnly.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class CBQoSClassMapFilter : NetflowFilterBase, INetflowCBQoSClassMapFilter
    {
        public CBQoSClassMapFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[cC][mM]:\d+$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "CM:"; } }

        public override string GetName(string id)
        {
            return id;
        }

        /// <summary>
        /// Reads the sole id as a long; too many digits make long.Parse throw.
        /// </summary>
        public long ClassID { get { return long.Parse(ids[0]); } }
        public override void Include(string[] newIds) { SingleIdOnly(); }
        public override void Exclude(string[] newIds) { SingleIdOnly(); }
    }
}
