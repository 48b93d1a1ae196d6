/*
 * Defines the searchable traffic fields and builds the URLs and labels for search results.
 * GetAllDefinitions rebuilds a fixed list of seven application or endpoint definitions on each
 * call, and GetDefinitionById looks one up by id. Each definition formats its search URL from its
 * id. It builds summary and detail links by reading its key column from a bound data item and
 * inserting it into templates set by the subclass constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using ValteMex.Netflow.Strings;

namespace ValteMex.Netflow.Web.Search
{
    public abstract class SearchDefinition
    {
        /// <summary>
        /// Placeholders take the search text as given by the caller, the definition id and the time
        /// period.
        /// </summary>
        private const string SearchUrlTemplate = "/Orion/TrafficAnalysis/Search/SearchResults.aspx?SearchStr={0}&SearchBy={1}&T={2}";

        private readonly string id;
        private readonly string name;
        private readonly bool surroundWithWildcard;
        /// <summary>
        /// keyName and displayMember default to "Id" and "Name". Each subclass must set both link
        /// templates before the link methods run, because string.Format throws on a null format.
        /// </summary>
        protected string keyName;
        protected string displayMember;
        protected string detailLinkTemplate;
        protected string summaryLinkTemplate;


        /// <summary>
        /// Throws ArgumentNullException for a null or empty id and InvalidOperationException when
        /// nothing matches; the id comparison is ordinal and case-sensitive.
        /// </summary>
        public static SearchDefinition GetDefinitionById(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            SearchDefinition result = GetAllDefinitions().FirstOrDefault(definition => definition.Id == id);
            if (result == null)
            {
                throw new InvalidOperationException("Unknown search defintion.");
            }
            return result;
        }

        public static IEnumerable<SearchDefinition> GetAllDefinitions()
        {
            // The first constructor argument becomes the Id used in URLs, the second the display
            // Name, and the third whether the search text gets wildcards around it.
            return new List<SearchDefinition>()
                       {
                            new ApplicationSearchDefinition("AppName", Resources.NTALIBCODE_VB1_1, true),
                            new ApplicationSearchDefinition("Port", Resources.NTALIBCODE_VB1_2, false),
                            new EndpointSearchDefinition("Country", Resources.NTALIBCODE_VB1_3, true),
                            new EndpointSearchDefinition("Domain", Resources.NTALIBCODE_VB1_4, true),
                            new EndpointSearchDefinition("Hostname", Resources.NTALIBCODE_VB1_5, true),
                            new EndpointSearchDefinition("IPAddress", Resources.NTALIBCODE_VB1_6, false),
                            new EndpointSearchDefinition("IPAddressGroupName", Resources.NTALIBCODE_VB1_7, true),
                       };
        }

        protected SearchDefinition(string id, string name, bool surroundWithWildcard)
        {
            this.id = id;
            this.name = name;
            this.surroundWithWildcard = surroundWithWildcard;
            keyName = "Id";
            displayMember = "Name";
        }

        public string Id
        {
            get { return id; }
        }
        
        public string Name
        {
            get { return name; }
        }
        
        public bool SurroundWithWildcard
        {
            get { return surroundWithWildcard; }
        }

        public string GetSearchUrl(string searchString, string timePeriod)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                throw new ArgumentException("searchString must be specified");
            }
            return string.Format(SearchUrlTemplate, searchString, Id, timePeriod);
        }

        /// <summary>
        /// Adds the period as "T:value;" only when one is given. For an application, key 80 with
        /// period Today gives "NSF:T:Today;A:80", and with no period "NSF:A:80".
        /// </summary>
        public virtual string GetSummaryItemLink(object dataItem, string timePeriod)
        {
            string period = string.Empty;
            if (!string.IsNullOrEmpty(timePeriod))
                period = string.Format("T:{0};", timePeriod);

            return string.Format(summaryLinkTemplate, DataBinder.Eval(dataItem, keyName), period);
        }

        /// <summary>
        /// The source text follows the key after a semicolon, so key 80 and source src give
        /// "NetObject=NA:80;src".
        /// </summary>
        public virtual string GetDetailItemLink(object dataItem, string netFlowSource)
        {
            return string.Format(detailLinkTemplate, DataBinder.Eval(dataItem, keyName), netFlowSource);
        }

        /// <summary>
        /// Throws NullReferenceException when the display column evaluates to null.
        /// </summary>
        public virtual string GetDisplayName(object dataItem)
        {
            return DataBinder.Eval(dataItem, displayMember).ToString();
        }
    }

    /// <summary>
    /// Links go to the application details page and to a summary keyed with "A:".
    /// </summary>
    internal class ApplicationSearchDefinition : SearchDefinition
    {
        public ApplicationSearchDefinition(string displayName, string searchField, bool surroundWithWildcard) : base(displayName, searchField, surroundWithWildcard)
        {
            detailLinkTemplate = "/Orion/TrafficAnalysis/NetflowApplicationDetails.aspx?NetObject=NA:{0};{1}";
            summaryLinkTemplate = "/Orion/TrafficAnalysis/SummaryView.aspx?NetObject=NSF:{1}A:{0}";
        }
    }

    /// <summary>
    /// Links go to the endpoint details page and to a summary keyed with "E:".
    /// </summary>
    internal class EndpointSearchDefinition : SearchDefinition
    {
        public EndpointSearchDefinition(string displayName, string searchField, bool surroundWithWildcard) : base(displayName, searchField, surroundWithWildcard)
        {
            detailLinkTemplate = "/Orion/TrafficAnalysis/NetFlowEndpointDetails.aspx?NetObject=NE:{0};{1}";
            summaryLinkTemplate = "/Orion/TrafficAnalysis/SummaryView.aspx?NetObject=NSF:{1}E:{0}";
        }
    }
}
