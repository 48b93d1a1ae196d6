/*
 * Builds the HTML shown under a Netflow view title that lists the active filters, with a remove
 * button per filter value, and the Netflow source (a node, or a node and one of its interfaces).
 * BuildFilterClause walks the FilterCollection, skips the first entry, and turns each filter value
 * into a remove button wrapped around a named link. BuildFilterLink picks the target view and
 * looks up a display name by the filter's runtime type. GetFilterNamePrefix and
 * GetFilterNameSuffix supply the wording on either side of the names. LookupViewType maps a prefix
 * string to the same view names.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace NetflowCOMInterop
{
    /// <summary>
    /// ComVisible(false) keeps this static helper out of the COM type library;
    /// NetflowConversation.Title reaches it from inside .NET.
    /// </summary>
    [ComVisible(false)]
    static class FilterHTMLBuilder
    {

        /// <summary>
        /// {0} is the view name, {1} is a filter ID placed after the literal "N" in NetObject, and
        /// {2} is link HTML from BuildFilterLink, which escapes its own parts.
        /// </summary>
        const string removeButtonTemplate = @"<span onMouseOver=""this.style.backgroundColor='#EFEFEF';"" 
      onMouseOut=""this.style.backgroundColor='transparent';"">
    <a href=""/NetPerfMon/View.asp?View={0}&NetObject=N{1}""> 
    <img src=""/TrafficAnalysis/images/Button.X.gif"" border=""0"" /></a>&nbsp;{2}</span>";

        /// <summary>
        /// {0} is the view name, {1} the already escaped NetObject value, and {2} the escaped
        /// display name.
        /// </summary>
        const string linkTemplate = @"<a href=""/NetPerfMon/View.asp?View={0}&NetObject={1}"">{2}</a>";

        /// <summary>
        /// Returns a single NodeList div. It holds one bold line per filter after the first, then
        /// one bold line for filters.NetflowSource. Each filter value gets a remove link whose
        /// NetObject is the collection's FilterID with that value taken out.
        /// </summary>
        public static string BuildFilterClause(ValteMex.Netflow.Reporting.FilterCollection filters)
        {
            StringBuilder retVal = new StringBuilder();

            // Stays false until the loop has seen one filter. That first filter gets no line of
            // its own, and only its Prefix is kept in filterID.
            bool firstFilter = false;
            // Holds the first filter's Prefix; it picks the view type of every remove link through
            // LookupViewType, and stays empty if the collection is empty.
            string filterID = String.Empty;

            retVal.Append(@"<div class=""NodeList"" style=""padding-top: 0px; margin-top: 0px;"">");

            foreach (ValteMex.Netflow.Reporting.INetflowFilter filter in filters)
            {
                if (firstFilter)
                {
                    retVal.Append(@"<b>");

                    if (filter.IsExclusive)
                    {
                        retVal.Append(@"excluding ");
                    }

                    retVal.Append(GetFilterNamePrefix(filter));

                    // An exclusive filter reads "excluding a, b and c"; any other reads "a, b or
                    // c".
                    string sep = filter.IsExclusive ? " and " : " or ";
                    String delimeter = String.Empty;
                    string[] ids = filter.FilterIDs;
                    for (int i = 0; i < ids.Length; i++)
                    {
                        string id = ids[i];
                        // Each value link carries the source filter's FilterID as its suffix, so
                        // the target view keeps the same node or interface.
                        string filterName = BuildFilterLink(filter, id, (((ValteMex.Netflow.Reporting.INetflowFilter)filters.NetflowSource).FilterID));
                        // A fresh collection is parsed from the full FilterID for every value, so
                        // removing one value never changes the collection used by later
                        // iterations.
                        ValteMex.Netflow.Reporting.FilterCollection newFilter = new ValteMex.Netflow.Reporting.FilterCollection(filters.FilterID);
 
                        // With a single value, the whole filter is removed by its Prefix. With
                        // several values, Exclude is called with only the current id.
                        if (ids.Length == 1)
                        {
                            newFilter.Remove(filter.Prefix);
                        }
                        else
                        {
                            newFilter.Exclude(filter.Prefix, new string[] { id });
                        }

                        retVal.Append(delimeter);
                        // The new FilterID is escaped because it is placed inside an href
                        // attribute.
                        retVal.AppendFormat(removeButtonTemplate, LookupViewType(filterID), System.Security.SecurityElement.Escape(newFilter.FilterID), filterName);

                        // Sets the separator written before the next value. For ids [a, b, c]: i=0
                        // sets ", ", i=1 (Length-2) sets sep, and the ", " set at i=2 is never
                        // written. The result is "a, b or c". With two ids, i=0 already sets sep,
                        // giving "a or b".
                        if (i == ids.Length - 2) //We want the last id minus 1
                        {
                            delimeter = sep;
                        }
                        else
                        {
                            delimeter = ", ";
                        }
                    }

                    retVal.Append(GetFilterNameSuffix(filter));

                    retVal.Append(@"</b>");
                    retVal.Append(@"<br />");
                }
                else
                {
                    firstFilter = true;
                    filterID = filter.Prefix;
                }
            }

            // The source line is always written, even when the loop added nothing.
            retVal.Append(@"<b>");
            retVal.Append(GetFilterNamePrefix(filters.NetflowSource));

            // An interface source is shown as "node - interface". The node link uses a NodeFilter
            // built from "N:" plus the source's NodeID, so the parent node name is looked up
            // separately.
            if (filters.NetflowSource is ValteMex.Netflow.Reporting.InterfaceFilter)
            {
                ValteMex.Netflow.Reporting.NodeFilter nodeFilter = new ValteMex.Netflow.Reporting.NodeFilter("N:" + filters.NetflowSource.NodeID);

                // Both source links get an empty sourceFilterID. BuildFilterLink ignores that
                // argument for node and interface filters anyway.
                retVal.Append(BuildFilterLink(nodeFilter, nodeFilter.FilterIDs[0], string.Empty));
                retVal.Append(" - ");
                retVal.Append(BuildFilterLink(filters.NetflowSource, ((ValteMex.Netflow.Reporting.INetflowFilter)filters.NetflowSource).FilterIDs[0], string.Empty));
            }
            else if (filters.NetflowSource is ValteMex.Netflow.Reporting.NodeFilter)
            {
                retVal.Append(BuildFilterLink(filters.NetflowSource, ((ValteMex.Netflow.Reporting.INetflowFilter)filters.NetflowSource).FilterIDs[0], string.Empty));
            }
            
            retVal.Append(GetFilterNameSuffix(filters.NetflowSource));
            retVal.Append(@"</b>");
            retVal.Append("</div>");
            return retVal.ToString();
        }

        /// <summary>
        /// Builds one anchor to the detail view for a single filter value. The view name and the
        /// display name come from the first type check that matches. The display name comes from a
        /// LookupFunctionsDAL call, except for domains, which show the ID itself.
        /// </summary>
        private static string BuildFilterLink(ValteMex.Netflow.Reporting.INetflowFilter filter, string filterID, string sourceFilterID)
        {
            // For Prefix "A:", filterID "80" and sourceFilterID "S", this gives "NA:80;S". The
            // leading "N" matches the N prefix used in the other NetObject links in this document.
            string objID = "N" + filter.Prefix + filterID + ";" + sourceFilterID;
            string name = string.Empty;
            string viewType = string.Empty;

            if (filter is ValteMex.Netflow.Reporting.ApplicationFilter)
            {
                viewType = "NetflowApplication";
                // Convert.ToInt32 throws FormatException on a non-numeric ID, so application,
                // protocol and IP group IDs must be integers. Node and interface IDs are parsed as
                // Int64.
                name = ValteMex.Netflow.Reporting.LookupFunctionsDAL.LookupApplicationName(Convert.ToInt32(filterID));
            }
            else if (filter is ValteMex.Netflow.Reporting.ProtocolFilter)
            {
                viewType = "NetflowProtocol";
                name = ValteMex.Netflow.Reporting.LookupFunctionsDAL.LookupProtocolName(Convert.ToInt32(filterID));
            }
            else if (filter is ValteMex.Netflow.Reporting.DomainFilter)
            {
                viewType = "NetflowDomain";
                name = filterID;
            }
            else if (filter is ValteMex.Netflow.Reporting.EndpointFilter)
            {
                viewType = "NetflowEndpoint";
                name = ValteMex.Netflow.Reporting.LookupFunctionsDAL.LookupHostname(filterID);
            }
            else if (filter is ValteMex.Netflow.Reporting.IPAddressGroupFilter)
            {
                viewType = "NetflowIPAddressGroup";
                name = ValteMex.Netflow.Reporting.LookupFunctionsDAL.LookupIPAddressGroupName(Convert.ToInt32(filterID));
            }
            else if (filter is ValteMex.Netflow.Reporting.NodeFilter)
            {
                // Node and interface links drop the ";source" part and point at the object alone.
                objID = "N" + filter.Prefix + filterID;
                viewType = "NetflowNodeDetails";
                name = ValteMex.Netflow.Reporting.LookupFunctionsDAL.LookupNodeName(Convert.ToInt64(filterID));
            }
            else if (filter is ValteMex.Netflow.Reporting.InterfaceFilter)
            {
                objID = "N" + filter.Prefix + filterID;
                viewType = "NetflowInterfaceDetails";
                name = ValteMex.Netflow.Reporting.LookupFunctionsDAL.LookupInterfaceName(Convert.ToInt64(filterID));
            }
            else if (filter is ValteMex.Netflow.Reporting.CountryFilter)
            {
                viewType = "NetflowCountry";
                name = ValteMex.Netflow.Reporting.LookupFunctionsDAL.LookupCountryName(filterID);
            }

            // A filter type not listed above leaves viewType and name empty, giving an anchor with
            // an empty View and empty text. viewType is not escaped because it is always one of
            // the constants above.
            string retVal = string.Format(linkTemplate, viewType, System.Security.SecurityElement.Escape(objID), System.Security.SecurityElement.Escape(name));

            return retVal;
        }

        /// <summary>
        /// Returns the words placed before the names: "traffic to/from " for address-like filters,
        /// "traversing through " for nodes and interfaces, and nothing for applications and
        /// protocols or unknown types.
        /// </summary>
        private static string GetFilterNamePrefix(ValteMex.Netflow.Reporting.INetflowFilter filter)
        {
            if (filter is ValteMex.Netflow.Reporting.ApplicationFilter)
            {
                return string.Empty;
            }
            else if (filter is ValteMex.Netflow.Reporting.ProtocolFilter)
            {
                return string.Empty;
            }
            else if (filter is ValteMex.Netflow.Reporting.DomainFilter)
            {
                return "traffic to/from ";
            }
            else if (filter is ValteMex.Netflow.Reporting.EndpointFilter)
            {
                return "traffic to/from ";
            }
            else if (filter is ValteMex.Netflow.Reporting.IPAddressGroupFilter)
            {
                return "traffic to/from ";
            }
            else if (filter is ValteMex.Netflow.Reporting.CountryFilter)
            {
                return "traffic to/from ";
            }
            else if (filter is ValteMex.Netflow.Reporting.NodeFilter)
            {
                return "traversing through ";
            }
            else if (filter is ValteMex.Netflow.Reporting.InterfaceFilter)
            {
                return "traversing through ";
            }

            return String.Empty;
        }

        /// <summary>
        /// Only applications and protocols get a trailing " traffic", as in "HTTP traffic". Every
        /// other type, including unknown ones, gets nothing.
        /// </summary>
        private static string GetFilterNameSuffix(ValteMex.Netflow.Reporting.INetflowFilter filter)
        {
            if (filter is ValteMex.Netflow.Reporting.ApplicationFilter)
            {
                return " traffic";
            }
            else if (filter is ValteMex.Netflow.Reporting.ProtocolFilter)
            {
                return " traffic";
            }
            else if (filter is ValteMex.Netflow.Reporting.DomainFilter)
            {
                return String.Empty;
            }
            else if (filter is ValteMex.Netflow.Reporting.EndpointFilter)
            {
                return String.Empty;
            }
            else if (filter is ValteMex.Netflow.Reporting.IPAddressGroupFilter)
            {
                return String.Empty;
            }
            else if (filter is ValteMex.Netflow.Reporting.CountryFilter)
            {
                return String.Empty;
            }
            else if (filter is ValteMex.Netflow.Reporting.NodeFilter)
            {
                return String.Empty;
            }
            else if (filter is ValteMex.Netflow.Reporting.InterfaceFilter)
            {
                return String.Empty;
            }

            return String.Empty;
        }

        /// <summary>
        /// Maps a filter Prefix to the view name that BuildFilterLink uses for the matching type.
        /// Matching is exact and case-sensitive. Any other prefix, including the empty string when
        /// there was no first filter, gives an empty view name.
        /// </summary>
        static private string LookupViewType(string prefix)
        {
            string retVal;
            switch (prefix)
            {
                case "A:":
                    retVal = "NetflowApplication";
                    break;

                case "P:":
                    retVal = "NetflowProtocol";
                    break;

                case "D:":
                    retVal = "NetflowDomain";
                    break;

                case "E:":
                    retVal = "NetflowEndpoint";
                    break;

                case "G:":
                    retVal = "NetflowIPAddressGroup";
                    break;

                case "N:":
                    retVal = "NetflowNodeDetails";
                    break;

                case "I:":
                    retVal = "NetflowInterfaceDetails";
                    break;

                case "L1:":
                    retVal = "NetflowCountry";
                    break;

                default:
                    retVal = string.Empty;
                    break;
            }

            return retVal;
        }

    }
}
