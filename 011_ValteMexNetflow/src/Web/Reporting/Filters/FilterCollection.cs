/*
 * Holds the filters that define one NetFlow report view. The source filter and the time period are
 * kept in their own fields, and every other filter sits in a dictionary keyed by prefix. A filter
 * ID string is split by an injected parser into filter instances, which are sorted into those
 * slots. GetFilterID later writes the same state back as a semicolon-separated string. Flow
 * direction is either an explicit FlowDirectionFilter in the dictionary or a default taken from
 * global settings, chosen by source type and view definition. Add, Include, Exclude and Remove
 * edit only the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Reporting.Common;
using ValteMex.Netflow.Reporting.Common.Filters;
using System.Diagnostics.Contracts;
using ValteMex.Netflow.Web.Common;
using ValteMex.Logging;

namespace ValteMex.Netflow.Web.Reporting.Filters
{
    public class FilterCollection : IFilterCollection
    {
        static readonly Log log = new Log();

        /// <summary>
        /// Holds one filter per prefix. Parsing routes source and period filters to their own
        /// fields instead of into this dictionary.
        /// </summary>
        readonly Dictionary<string, INetflowFilter> filters;

        // Options
        INetflowSourceFilter netflowSource;
        ITimePeriodFilter period;
        
        // Instructions for how to parse filter ids
        IFiltersParser filtersParser;
        bool adjustTimePeriod;
        /// <summary>
        /// Set during parsing when the source came before any dictionary filter, so GetFilterID
        /// writes it first and keeps that order.
        /// </summary>
        bool netFlowSourcesFirst;

        // Name provider
        IFiltersNameProvider filtersNameProvider;

        /// <summary>
        /// The copy is rebuilt by re-parsing this collection's current FilterID through the private
        /// constructor, so the Q-stripping of the public constructor is not applied again.
        /// </summary>
        public object Clone()
        {
            var newFilter = new FilterCollection(FilterID, adjustTimePeriod, this.filtersNameProvider, this.filtersParser);

            return newFilter;
        }

        /// <summary>
        /// Leaves the source null and the dictionary empty, and starts with the default detail time
        /// period.
        /// </summary>
        protected FilterCollection(IFiltersNameProvider filtersNameProvider, IFiltersParser filtersParser)
        {
            this.filtersNameProvider = filtersNameProvider;
            this.filtersParser = filtersParser;            
            filters = new Dictionary<string, INetflowFilter>();
            period = TimePeriodUiFilter.Parse(GlobalSettingsDALCached.DefaultDetailTimePeriod);
        }

        public FilterCollection(string filterID, IFiltersNameProvider filtersNameProvider, IFiltersParser filtersParser)
        {
            this.filtersNameProvider = filtersNameProvider;
            this.filtersParser = filtersParser;

            // there is now way how to distingizue between the Q and the NI hardcoded filter, so we remove the Q for now
            int qPos = filterID.IndexOf("Q:");
            if (qPos > -1)
            {
                int qEnds = filterID.IndexOf(';', qPos);
                // Removes the first "Q:" token and its trailing semicolon, or runs to the end if
                // no semicolon follows. For "Q:7;N:5": qPos=0 and qEnds=3, so 4 characters go and
                // "N:5" remains. For "N:5;Q:7": qPos=4 and there is no later ';', so qLength=7-4=3
                // and "N:5;" remains.
                int qLength = qEnds > -1 ? qEnds - qPos + 1 : filterID.Length - qPos;
                filterID = filterID.Remove(qPos, qLength);
            }

            filters = new Dictionary<string, INetflowFilter>();
            // The flag is passed on to clones through the private constructor; no other method
            // here reads it.
            this.adjustTimePeriod = true;

            ParseFilterIDString(filterID);
        }

        /// <summary>
        /// Used only by Clone; it takes the flag as given and parses the string without removing a
        /// Q token.
        /// </summary>
        private FilterCollection(string filterID, bool AdjustTimePeriod, IFiltersNameProvider filtersNameProvider, IFiltersParser filtersParser)
        {
            this.filtersNameProvider = filtersNameProvider;
            this.filtersParser = filtersParser;

            filters = new Dictionary<string, INetflowFilter>();
            this.adjustTimePeriod = AdjustTimePeriod;

            ParseFilterIDString(filterID);
        }

        /// <summary>
        /// Only an exact runtime type counts, so subclasses do not match. The source and period
        /// fields are not searched.
        /// </summary>
        public bool Contains(Type filterType)
        {
            foreach (INetflowFilter inst in this.filters.Values)
            {
                if (inst.GetType() == filterType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Output order is: the source if it was parsed first, then view-definition filters, then
        /// the source if it was not first, then the period, then the other dictionary filters, then
        /// an optional implicit flow direction. For example, a parsed order of view filter "A:1",
        /// source "B:2", period "C:3" and other filter "D:4" gives "A:1;B:2;C:3;D:4". A source
        /// filter must be present, which parsing enforces.
        /// </summary>
        string GetFilterID(Func<ITimePeriodFilter, ITimePeriodFilter> ownTimePeriodFilterProvider, bool includeAlwaysFlowDirection)
        {
            var sb = new StringBuilder();

            string separator = string.Empty;

            if (this.netFlowSourcesFirst)
            {
                sb.Append(this.netflowSource.FilterID);
                separator = ";";
            }

            foreach (var filter in this.filters.Values)
            {
                if (filter.IsViewDefinition)
                {
                    sb.Append(separator).Append(filter.FilterID);
                    separator = ";";
                }
            }

            if (!this.netFlowSourcesFirst) sb.Append(separator).Append(this.netflowSource.FilterID);

            // The source has always been written by this point, so each later part needs a leading
            // semicolon.
            separator = ";";
            // With a provider, the period's ID comes from the filter the provider returns for the
            // current period; the stored period is not replaced.
            sb.Append(separator).Append(ownTimePeriodFilterProvider == null ? this.PeriodFilter.FilterID : ownTimePeriodFilterProvider(this.PeriodFilter).FilterID);

            foreach (var filter in this.filters.Values)
            {
                if (!filter.IsViewDefinition)
                {
                    sb.Append(separator).Append(filter.FilterID);
                }
            }

            // The effective default direction is added only when no explicit FlowDirectionFilter
            // exists, so the string carries the direction actually in use.
            if (includeAlwaysFlowDirection && !this.FlowDirectionIsSetManually)
            {
                sb.Append(separator).Append(FlowDirectionFilter.CreateFlowDirectionFilterFromEnum(this.FlowDirection).FilterID);
            }

            return sb.ToString();
        }

        public TFilterType GetFilter<TFilterType>(bool throwExceptionIfNotFound = false)
        {
            // The period lives outside the dictionary, so it is checked first; the test requires
            // TFilterType to be the period's own type or a base type or interface of it.
            if (PeriodFilter != null && typeof(TFilterType).IsAssignableFrom(PeriodFilter.GetType()))
            {
                return (TFilterType)PeriodFilter;
            }

            // Dictionary filters are matched with "is", so base types and interfaces also match;
            // the first one in enumeration order is returned. The source field is not searched.
            foreach (var inst in this.filters.Values)
            {
                if (inst is TFilterType)
                {
                    return (TFilterType)inst;
                }
            }

            if (throwExceptionIfNotFound)
            {
                throw new KeyNotFoundException(string.Format("Instance of filter: '{0}' is not in this collection.", typeof(TFilterType)));
            }
            else
            {
                // For a reference type this returns null.
                return default(TFilterType);
            }
        }

        public virtual string FilterID
        {
            get
            {
                // The plain ID uses the stored period and adds no implicit flow direction.
                return GetFilterID(null, false);
            }
        }

        public string FilterIdWithOwnTimePeriodFilter(Func<ITimePeriodFilter, ITimePeriodFilter> ownTimePeriodFilterProvider, bool includeAlwaysFlowDirection)
        {
            return GetFilterID(ownTimePeriodFilterProvider, includeAlwaysFlowDirection);
        }        
        
        public virtual INetflowSourceFilter NetflowSource
        {
            get { return this.netflowSource; }
        }

        public ITimePeriodFilter PeriodFilter
        {
            get { return this.period; }
            set
            {
                // Null is rejected here. ParseFilterIDString clears the field directly, then
                // always assigns a parsed or default period through this setter.
                if (value == null)
                {
                    throw new NullReferenceException("PeriodFilter must be set to an instance of TimePeriodFilter.");
                }
                else
                {
                    this.period = value;
                }
            }
        }

        public FlowDirectionFilter.FlowDirectionType FlowDirection
        {
            get
            {
                // flow direction was set specificaly by the user -> return it
                if (this.FlowDirectionIsSetManually)
                {
                    // Single requires exactly one FlowDirectionFilter in the dictionary.
                    return (this.filters.Single(f => f.Value is FlowDirectionFilter).Value as FlowDirectionFilter).Direction;
                }

                // flow direction was not set specifically -> determine a default flow direction using preferences
                if (this.NetflowSource is NodeFilter)
                {
                    return (FlowDirectionFilter.FlowDirectionType)Enum.Parse(typeof(FlowDirectionFilter.FlowDirectionType), GlobalSettingsDALCached.DefaultNodeDetailFlowDirection);
                }
                else if (this.ViewDefinitionFilter is CBQoSClassMapFilter)
                {
                    return (FlowDirectionFilter.FlowDirectionType)Enum.Parse(typeof(FlowDirectionFilter.FlowDirectionType), GlobalSettingsDALCached.DefaultCbqosFlowDirection);
                }

                return (FlowDirectionFilter.FlowDirectionType)Enum.Parse(typeof(FlowDirectionFilter.FlowDirectionType), GlobalSettingsDALCached.DefaultDetailFlowDirection);
            }
            set
            {
                // Any existing direction filter is removed first; otherwise Add would throw on the
                // same prefix with a different ID.
                if (this.FlowDirectionIsSetManually)
                {
                    this.filters.Remove(this.filters.Single(f => f.Value is FlowDirectionFilter).Key);
                }
                if (value == FlowDirectionFilter.FlowDirectionType.Both)
                {
                    this.Add(new FlowDirectionFilter("FD:Both"));
                }
                else
                {
                    // The enum name forms the ID, so Egress gives "FD:Egress".
                    this.Add(new FlowDirectionFilter(String.Format("FD:{0}", value)));
                }
            }
        }

        public bool FlowDirectionIsSetManually
        {
            get
            {
                return this.filters.Any(f => f.Value is FlowDirectionFilter);
            }
        }

        public bool Ingress
        {
            // Both this and Egress read the effective direction, so they reflect settings defaults
            // when no direction filter was added.
            get { return FlowDirectionTypeHelper.Contains(this.FlowDirection, FlowDirectionFilter.FlowDirectionType.Ingress); }
        }

        public bool Egress
        {
            get { return FlowDirectionTypeHelper.Contains(this.FlowDirection, FlowDirectionFilter.FlowDirectionType.Egress); }
        }

        /// <summary>
        /// When both flags are false, the current direction is left unchanged.
        /// </summary>
        public void SetFlowDirection(bool ingress, bool egress)
        {
            if (ingress && egress)
            {
                this.FlowDirection = FlowDirectionFilter.FlowDirectionType.Both;
            }
            else if (ingress)
            {
                this.FlowDirection = FlowDirectionFilter.FlowDirectionType.Ingress;
            }
            else if (egress)
            {
                this.FlowDirection = FlowDirectionFilter.FlowDirectionType.Egress;
            }
        }

        void ParseFilterIDString(string filterID)
        {
            // The fields are reset so that duplicate checks and the source-first flag reflect only
            // this string.
            this.netflowSource = null;
            this.period = null;
            this.netFlowSourcesFirst = false;

            bool viewDefinitionFilterFound = false;

            try
            {
                IEnumerable<INetflowFilter> filterInstances = this.filtersParser.ParseFilterString(filterID, filtersNameProvider);
                foreach (INetflowFilter instance in filterInstances)
                {
                    // first INetflowFilter is always a FilterDefinition filter due to the way of ParseFilterstring procedure works
                    if (!viewDefinitionFilterFound)
                    {
                        // Whatever instance comes first, even the source or the period, becomes
                        // ViewDefinitionFilter.
                        this.ViewDefinitionFilter = instance;
                        viewDefinitionFilterFound = true;
                    }

                    if (instance is INetflowSourceFilter)
                    {
                        if (this.netflowSource != null)
                        {
                            // Only one source is allowed; a second one fails the whole parse.
                            throw new ArgumentException("Cannot specify multiple Netflow sources in a filter string.");
                        }
                        this.netflowSource = (INetflowSourceFilter)instance;

                        // The period never enters the dictionary, so a source that follows only
                        // the period still counts as first.
                        if (this.filters.Count == 0)
                        {
                            this.netFlowSourcesFirst = true;
                        }
                    }
                    else if (instance is ITimePeriodFilter)
                    {
                        if (this.period != null)
                        {
                            throw new ArgumentException("Cannot specify multiple time periods in a filter string.");
                        }
                        this.PeriodFilter = (ITimePeriodFilter)instance;
                    }
                    else
                    {
                        if (instance is FlowDirectionFilter)
                        {
                            // if FilterID contains the Flow Direction filter explicitly, do not override it when viewing flow direction
                            viewDefinitionFilterFound = true;
                        }
                        // Add silently drops an identical duplicate and throws on a conflicting ID
                        // under the same prefix.
                        this.Add(instance);
                    }
                }

                if (this.period == null)
                {
                    // No period filter add the default.
                    this.PeriodFilter = TimePeriodUiFilter.Parse(GlobalSettingsDALCached.DefaultDetailTimePeriod);
                }
            }
            catch (Exception ex)
            {
                log.Error("Error during filter parsing: " + ex.Message);
                // The error is logged and rethrown with "throw;", which keeps the original stack
                // trace.
                throw;
            }

            // This check runs outside the try block, so a missing source is not logged by the
            // handler above.
            if (this.netflowSource == null)
            {
                throw new ArgumentException("Missing Netflow source.");
            }

            //overriding the default FlowDirection if it's not set explicitly and we are viewing an Address, AS or Interface (so also node top summary filter change flow dir to ingress)
            if (!viewDefinitionFilterFound && (this.netflowSource is INetflowInterfaceFilter || this.netflowSource is NodeFilter))
            {
                if (GlobalSettingsDALCached.ChartGlobalDataUnits.Equals("InterfaceUtilization", StringComparison.InvariantCultureIgnoreCase) ||
                     GlobalSettingsDALCached.ChartGlobalDataUnits.Equals("BitRate", StringComparison.InvariantCultureIgnoreCase))
                     this.FlowDirection = FlowDirectionFilter.FlowDirectionType.Ingress;
            }
        }

        /// <summary>
        /// Builds a filter string and creates the filter through the parser. With prefix p and ids
        /// 1 and 2, exclusive mode produces p followed by "~1,2".
        /// </summary>
        INetflowFilter BuildFilter(string prefix, IEnumerable<string> ids, bool exclusive)
        {
            var sb = new StringBuilder(prefix);
            string separator = string.Empty;

            if (exclusive)
            {
                sb.Append("~");
            }

            foreach (var filterID in ids)
            {
                sb.Append(separator).Append(filterID);
                separator = ",";
            }

            return this.filtersParser.CreateFilter(sb.ToString(), filtersNameProvider);
        }

        public void Add(INetflowFilter filter)
        {
            INetflowFilter existingFilter = null;
            // A filter with the same prefix and the same FilterID is ignored; the same prefix with
            // a different FilterID throws.
            if (this.filters.TryGetValue(filter.Prefix, out existingFilter))
            {
                // Existing filter with the same prefix.
                if (existingFilter.FilterID.Equals(filter.FilterID))
                {
                    return; // The filters are the same we can't add him again.
                }
                throw new Exception(string.Format("Filter: '{0}' already exists with different FilterID. Existing FilterID: '{1}', new FilterID: '{2}'", filter.Prefix, existingFilter.FilterID, filter.FilterID));
            }
            this.filters.Add(filter.Prefix, filter);
        }

        public void Remove(string prefix)
        {
            // The exact key is tried first, then the key with ":" appended, so a caller may pass
            // the prefix with or without its colon.
            if (!this.filters.Remove(prefix))
            {
                this.filters.Remove(prefix + ":");
            }
        }

        public void Include(string prefix, string[] ids)
        {
            // An absent prefix does nothing. A filter left with no IDs after Include is dropped.
            if (filters.ContainsKey(prefix))
            {
                filters[prefix].Include(ids);
                if (filters[prefix].FilterIDs.Length == 0)
                {
                    // filter is empty
                    filters.Remove(prefix);
                }
            }
        }

        public void Exclude(string prefix, string[] ids)
        {
            // If the prefix is absent, or Exclude empties the existing filter, it is replaced by
            // an exclusive filter of the given ids. Otherwise the narrowed filter is kept.
            if (filters.ContainsKey(prefix))
            {
                filters[prefix].Exclude(ids);
                if (filters[prefix].FilterIDs.Length == 0)
                {
                    // filter is empty - let's convert it into exclusive
                    filters.Remove(prefix);
                    INetflowFilter filter = BuildFilter(prefix, ids, true);
                    filters.Add(filter.Prefix, filter);
                }
            }
            else
            {
                INetflowFilter filter = BuildFilter(prefix, ids, true);
                filters.Add(filter.Prefix, filter);
            }
        }

        public IEnumerator<INetflowFilter> GetEnumerator()
        {
            // Enumeration covers only dictionary filters; the source and period are not yielded.
            return filters.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return filters.Values.GetEnumerator();
        }

        /// <summary>
        /// Set during parsing to the first parsed instance.
        /// </summary>
        public ValteMex.Netflow.Reporting.Common.Filters.INetflowFilter ViewDefinitionFilter { get; set; }
    }
}
