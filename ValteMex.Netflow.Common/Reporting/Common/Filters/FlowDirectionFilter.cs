/*
 * Holds one direction parsed from its ID instead of an id list: the constructor validates the
 * text, FilterIDs gives the normalised name, and Include and Exclude throw.
 */
using System;
using System.Text.RegularExpressions;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>The direction of the flows on the source: "FD:Ingress", "FD:Egress" or "FD:Both".</summary>
    public class FlowDirectionFilter : INetflowFilter
    {
        /// <summary>
        /// As flags, Both is 3, so masking it with Ingress or with Egress gives a nonzero result.
        /// </summary>
        [Flags]
        public enum FlowDirectionType
        {
            Ingress = 0x01,
            Egress = 0x02,
            Both = Ingress | Egress
        }

        public FlowDirectionFilter(string filterID, IFiltersNameProvider filtersNameProvider = null)
        {
            // Null turns into an empty string and fails the match; case is ignored, so "fd:EGRESS"
            // passes.
            Match match = Regex.Match(filterID ?? string.Empty, "^FD:(Ingress|Egress|Both)$", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new ArgumentException(string.Format("Invalid filter ID \"{0}\".", filterID));
            Direction = (FlowDirectionType)Enum.Parse(typeof(FlowDirectionType), match.Groups[1].Value, true);
            // Kept as given, so "fd:both" stays lower case while FilterIDs reports "Both".
            FilterID = filterID;
        }

        public static FlowDirectionFilter CreateFlowDirectionFilterFromEnum(FlowDirectionType direction)
        {
            // Relies on the enum's ToString, so an unnamed value such as 0 gives "FD:0", which the
            // constructor rejects.
            return new FlowDirectionFilter("FD:" + direction);
        }

        public FlowDirectionType Direction { get; private set; }
        public string FilterID { get; private set; }
        public string[] FilterIDs { get { return new[] { Direction.ToString() }; } }
        public bool IsViewDefinition { get { return false; } }
        public bool IsExclusive { get { return false; } }
        public bool RequiresCorrelationJoin { get { return false; } }
        public bool IsBidirectional { get { return false; } }
        public string Prefix { get { return "FD:"; } }

        public string GetName(string id)
        {
            return id;
        }

        public void Include(string[] ids)
        {
            throw new NotSupportedException();
        }

        public void Exclude(string[] ids)
        {
            throw new NotSupportedException();
        }
    }
}
