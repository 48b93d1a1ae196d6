/*
 * Filter on conversations, as in "C:12-34,56-78", with each id displayed as written.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public class ConversationFilter : NetflowFilterBase
    {
        public ConversationFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
            : base(filterID, @"^[cC]:~?\d+-\d+(,\d+-\d+)*$", filtersNameProvider)
        {
        }

        public override string Prefix { get { return "C:"; } }

        public override string GetName(string id)
        {
            return id;
        }

        /// <summary>Each id "a-b" as the pair of endpoint sort keys (a, b).</summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> Conversations
        {
            // Every id the pattern admits has one '-' between two digit runs, so [0] and [1]
            // exist, and "12-34" gives ("12", "34"); each id is split twice.
            get { return ids.ConvertAll(id => new System.Collections.Generic.KeyValuePair<string, string>(id.Split('-')[0], id.Split('-')[1])); }
        }
    }
}
