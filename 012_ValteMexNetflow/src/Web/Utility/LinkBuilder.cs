using System.Linq;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Netflow.Web.UI;
using System;

namespace ValteMex.Netflow.Web.Utility
{
    public static class LinkBuilder
    {
        private static Log log = new Log();

        /// <summary>
        /// Endpoint-centric resources are checked first, so they always get the summary link
        /// whatever the view type is. CBQoS is checked next, then interface, node and summary
        /// views. Any other combination is logged and returns null.
        /// </summary>
        public static string GetLinkTarget(object key, object summaryViewKey, string prefix, 
            IFilterCollection filters, TopResourceBase.ResourceType resourceType, TopResourceBase.ViewType viewType)
        {
            if (resourceType == TopResourceBase.ResourceType.EndpointCentric)
            {
                /// will clone the object because we can avoid the extra filters
                /// on the NetflowSummary link
                IFilterCollection tmpFilter = (IFilterCollection)filters.Clone();
                return GetSummaryLink(tmpFilter, key, summaryViewKey, prefix);
            }

            if (resourceType == TopResourceBase.ResourceType.CBQoS)
            {
                return string.Format("/Orion/TrafficAnalysis/NetflowCBQoSDetails.aspx?NetObject={0}:{1};{2}", prefix, key, AdjustFilter(filters, prefix));
            }

            if (viewType == TopResourceBase.ViewType.NetFlowInterface || viewType == TopResourceBase.ViewType.OrionInterface)
            {
                // The "N" is placed before the prefix in the NetObject value, and the filters for
                // that prefix are removed from the remaining filter string.
                return string.Format("/Orion/TrafficAnalysis/NetflowInterfaceDetails.aspx?NetObject=N{0}:{1};{2}", prefix, key, AdjustFilter(filters, prefix));
            }

            if (viewType == TopResourceBase.ViewType.NetFlowNode || viewType == TopResourceBase.ViewType.OrionNode)
            {
                return string.Format("/Orion/TrafficAnalysis/NetflowNodeDetails.aspx?NetObject=N{0}:{1};{2}", prefix, key, AdjustFilter(filters, prefix));
            }

            if (viewType == TopResourceBase.ViewType.Summary)
            {
                IFilterCollection tmpFilter = (IFilterCollection)filters.Clone();
                return GetSummaryLink(tmpFilter, key, summaryViewKey, prefix);
            }

            log.WarnFormat("Unknown resource/view type. ResourceType='{0}', ViewType='{1}'.", resourceType, viewType);
            return null;
        }

        /// <summary>
        /// Get the link for the netflow summary view
        /// </summary>
        private static string GetSummaryLink(IFilterCollection filters, object key, object summaryViewKey, string prefix)
        {
            // The prefix and key are joined as "prefix:key" and parsed into a single filter.
            INetflowFilter prefixFilter = FiltersParser.Instance.CreateFilter(prefix + ":" + key, FiltersNameProvider.Instance);
            // An existing filter of the same type is extended with the new ID instead of a second
            // filter being added, and the ID is not added twice.
            var nodeAddedFilter = filters.FirstOrDefault(f => f.GetType() == prefixFilter.GetType());
            if (nodeAddedFilter != null)
            {
                if (!nodeAddedFilter.FilterIDs.Contains(prefixFilter.FilterIDs[0]))
                {
                    nodeAddedFilter.Include(prefixFilter.FilterIDs);
                }
            }
            else
            {
                filters.Add(prefixFilter);
            }
            // The summary link carries the whole filter set through its FilterID, so callers pass
            // a clone to keep the original collection unchanged.
            return string.Format("/Orion/View.aspx?ViewKey={0}&NetObject=NSF:{1}", summaryViewKey, filters.FilterID);
        }

        /// <summary>
        /// Clones filterCollection and removes all filters starting with filterPrefix.
        /// </summary>
        /// <param name="filterCollection">The filter collection we are going to modify by removing unneccessary filters</param>
        /// <returns>adjustedFilter string with removed filters starting with prefix.</returns>
        /// <exception cref="System.ArgumentNullException">When filterCollection parameter is Null.</exception>
        private static string AdjustFilter(IFilterCollection filterCollection, string filterPrefix)
        {
            if (filterCollection == null)
            {
                throw new ArgumentNullException("filterCollection");
            }
            /// will clone the object because we can avoid the extra filters
            /// on the NodeDetail link and the user can keep filtering.
            string filterPrefixWithColon = FiltersParser.Instance.AddColon(filterPrefix);
            var tmpFilter = filterCollection.Clone() as FilterCollection;
            tmpFilter.Remove(filterPrefixWithColon);
            return tmpFilter.FilterID;
        }

    }
}
