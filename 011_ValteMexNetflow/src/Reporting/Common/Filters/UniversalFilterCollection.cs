/*
 * Holds a summary report's filters: at most one per prefix in a dictionary, plus a separate
 * netflow source and time period. Filters come in through Add, either one at a time or parsed from
 * an id string by the injected parser. FilterIdWithOwnTimePeriodFilter writes them back as a
 * ";"-joined id, and Clone rebuilds a copy by parsing that id. The period and the flow direction
 * fall back to cached global defaults when no filter gives them. Include and Exclude narrow an
 * existing filter's ids, then drop or replace the filter when no ids remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Web.Reporting.Filters;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>
    /// The filters of a summary report ("NSF:" net objects): any filters, a netflow source only if
    /// one is given. Without a time period the summary's default period applies, without a flow
    /// direction the summary's default direction.
    /// </summary>
    public class UniversalFilterCollection : IFilterCollection
    {
        /// <summary>
        /// Keyed by each filter's Prefix. The netflow source and the period are kept apart by Add,
        /// so enumeration, Contains, Include and Exclude never see those two.
        /// </summary>
        private readonly Dictionary<string, INetflowFilter> filters = new Dictionary<string, INetflowFilter>();
        private readonly IFiltersNameProvider filtersNameProvider;
        private readonly IFiltersParser filtersParser;
        /// <summary>
        /// Stays null until a period is added or PeriodFilter is first read.
        /// </summary>
        private ITimePeriodFilter period;

        public UniversalFilterCollection(IFiltersNameProvider filtersNameProvider, IFiltersParser filtersParser)
        {
            this.filtersNameProvider = filtersNameProvider;
            this.filtersParser = filtersParser;
        }

        /// <summary>
        /// Elements are added in the order the string lists them, so the first element becomes
        /// ViewDefinitionFilter.
        /// </summary>
        public UniversalFilterCollection(string filterID, IFiltersNameProvider filtersNameProvider, IFiltersParser filtersParser)
            : this(filtersParser.ParseFilterString(filterID, filtersNameProvider), filtersNameProvider, filtersParser)
        {
        }

        public UniversalFilterCollection(IEnumerable<INetflowFilter> filters, IFiltersNameProvider filtersNameProvider, IFiltersParser filtersParser)
            : this(filtersNameProvider, filtersParser)
        {
            Add(filters);
        }

        public INetflowSourceFilter NetflowSource { get; private set; }
        public INetflowFilter ViewDefinitionFilter { get; set; }

        public ITimePeriodFilter PeriodFilter
        {
            // The default is parsed once and cached in period. Later changes to the global default
            // therefore do not reach this instance, and from then on GetFilter finds a period.
            get { return period ?? (period = TimePeriodUiFilter.Parse(GlobalSettingsDALCached.DefaultSummaryTimePeriod)); }
            set
            {
                // Null is refused, so this setter cannot clear the period back to the default.
                if (value == null)
                    throw new NullReferenceException("PeriodFilter must be set to an instance of TimePeriodFilter.");
                period = value;
            }
        }

        public string FilterID
        {
            get { return FilterIdWithOwnTimePeriodFilter(null, false); }
        }

        /// <summary>
        /// The view definition first (so the id parses back to the same view), then source, view
        /// definitions, period, the other filters, then the direction if asked for.
        /// </summary>
        public string FilterIdWithOwnTimePeriodFilter(Func<ITimePeriodFilter, ITimePeriodFilter> ownTimePeriodFilterProvider, bool includeAlwaysFlowDirection)
        {
            var ids = new List<string>();
            if (NetflowSource != null)
                ids.Add(NetflowSource.FilterID);
            ids.AddRange(filters.Values.Where(f => f.IsViewDefinition).Select(f => f.FilterID));
            // Reading PeriodFilter here creates the default period if none was added. A provider
            // receives the current period and only its result's id is written; the collection
            // keeps its own period.
            ids.Add(ownTimePeriodFilterProvider == null ? PeriodFilter.FilterID : ownTimePeriodFilterProvider(PeriodFilter).FilterID);
            ids.AddRange(filters.Values.Where(f => !f.IsViewDefinition).Select(f => f.FilterID));
            // A manual direction is already among the other filters. The default direction is
            // written only when none was set and the caller asks for it; FilterID never writes it.
            if (includeAlwaysFlowDirection && !FlowDirectionIsSetManually)
                ids.Add(FlowDirectionFilter.CreateFlowDirectionFilterFromEnum(FlowDirection).FilterID);
            // If the first filter added was not a view-definition filter, the loop writes it after
            // the period, and this step moves it to the front again. If its id is not in the list,
            // nothing moves.
            if (ViewDefinitionFilter != null && ids.Remove(ViewDefinitionFilter.FilterID))
                ids.Insert(0, ViewDefinitionFilter.FilterID);
            return string.Join(";", ids);
        }

        public FlowDirectionFilter.FlowDirectionType FlowDirection
        {
            get
            {
                // The first FlowDirectionFilter among the keyed filters wins. Otherwise the global
                // default name goes through Enum.Parse, which throws if the setting names no
                // member of the enum.
                var manual = filters.Values.OfType<FlowDirectionFilter>().FirstOrDefault();
                return manual != null ? manual.Direction
                    : (FlowDirectionFilter.FlowDirectionType)Enum.Parse(typeof(FlowDirectionFilter.FlowDirectionType), GlobalSettingsDALCached.DefaultSummaryFlowDirection);
            }
            set
            {
                // The "FD:" entry is removed first, so Add finds no existing filter under that key
                // and a changed direction does not count as a conflicting second filter.
                filters.Remove("FD:");
                Add(FlowDirectionFilter.CreateFlowDirectionFilterFromEnum(value));
            }
        }

        public bool FlowDirectionIsSetManually
        {
            get { return filters.Values.Any(f => f is FlowDirectionFilter); }
        }

        public bool Ingress
        {
            get { return FlowDirectionTypeHelper.Contains(FlowDirection, FlowDirectionFilter.FlowDirectionType.Ingress); }
        }

        public bool Egress
        {
            get { return FlowDirectionTypeHelper.Contains(FlowDirection, FlowDirectionFilter.FlowDirectionType.Egress); }
        }

        public void Add(IEnumerable<INetflowFilter> newFilters)
        {
            foreach (INetflowFilter filter in newFilters)
                Add(filter);
        }

        /// <summary>
        /// The first filter added is the view definition. A second filter of a prefix with another
        /// id throws, one with the same id is ignored.
        /// </summary>
        public void Add(INetflowFilter filter)
        {
            // This is set before the type checks, so a source or period added first also becomes
            // the view definition. Later adds never replace it.
            if (ViewDefinitionFilter == null)
                ViewDefinitionFilter = filter;
            if (filter is INetflowSourceFilter)
            {
                // A later source or period replaces the earlier one without the conflict check the
                // keyed filters get.
                NetflowSource = (INetflowSourceFilter)filter;
                return;
            }
            if (filter is ITimePeriodFilter)
            {
                PeriodFilter = (ITimePeriodFilter)filter;
                return;
            }
            INetflowFilter existing;
            if (filters.TryGetValue(filter.Prefix, out existing))
            {
                // Ids are compared with ordinal, case-sensitive string equality.
                if (existing.FilterID.Equals(filter.FilterID))
                    return;
                throw new Exception(string.Format("Filter: '{0}' already exists with different FilterID. Existing FilterID: '{1}', new FilterID: '{2}'", filter.Prefix, existing.FilterID, filter.FilterID));
            }
            filters.Add(filter.Prefix, filter);
        }

        public void Remove(string prefix)
        {
            // Tries the prefix as given, then with a colon appended, so "P" and "P:" both remove a
            // "P:" entry.
            if (!filters.Remove(prefix))
                filters.Remove(prefix + ":");
        }

        public void Include(string prefix, string[] ids)
        {
            INetflowFilter filter;
            // With no filter of that prefix, nothing is included. An include that leaves the
            // filter with no ids drops it.
            if (filters.TryGetValue(prefix, out filter))
            {
                filter.Include(ids);
                if (filter.FilterIDs.Length == 0)
                    filters.Remove(prefix);
            }
        }

        /// <summary>Excluding every id of a filter, or ids of no filter, leaves an exclusive filter of those ids.</summary>
        public void Exclude(string prefix, string[] ids)
        {
            INetflowFilter filter;
            if (filters.TryGetValue(prefix, out filter))
            {
                filter.Exclude(ids);
                if (filter.FilterIDs.Length > 0)
                    return;
                filters.Remove(prefix);
            }
            // Example: the "P:" filter holds only id 6, and Exclude("P:", {"6"}) empties it, so it
            // is removed and the parser builds "P:~6" from the prefix, a tilde and the
            // comma-joined ids. The filter goes straight into the dictionary, so it never becomes
            // the view definition.
            INetflowFilter exclusive = filtersParser.CreateFilter(prefix + "~" + string.Join(",", ids), filtersNameProvider);
            filters.Add(exclusive.Prefix, exclusive);
        }

        public TFilterType GetFilter<TFilterType>(bool throwExceptionIfNotFound = false)
        {
            // Looks at the period field rather than PeriodFilter, so a default period that has not
            // been read yet is not found. A null source or period fails the type test and is
            // skipped.
            object found = new object[] { period, NetflowSource }.Concat(filters.Values).FirstOrDefault(f => f is TFilterType);
            if (found == null && throwExceptionIfNotFound)
                throw new KeyNotFoundException(string.Format("Instance of filter: '{0}' is not in this collection.", typeof(TFilterType)));
            return found == null ? default(TFilterType) : (TFilterType)found;
        }

        public bool Contains(Type filterType)
        {
            // Counts only an exact type match among the keyed filters; subclasses, the source and
            // the period are not counted.
            return filters.Values.Any(f => f.GetType() == filterType);
        }

        public object Clone()
        {
            // Copies by a round trip through FilterID. The copy gets the current period (a default
            // one included, since it is written), the view definition first, and a direction only
            // if one was set manually. Its filters are new objects built by the parser.
            return new UniversalFilterCollection(FilterID, filtersNameProvider, filtersParser);
        }

        public IEnumerator<INetflowFilter> GetEnumerator()
        {
            // Enumerates the keyed filters only, in dictionary order, without the source or the
            // period.
            return filters.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return filters.Values.GetEnumerator();
        }
    }
}
