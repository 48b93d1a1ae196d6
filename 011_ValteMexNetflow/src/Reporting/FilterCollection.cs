/*
 * Parses a semicolon-separated filter string into filter objects: one per prefix, plus exactly one
 * Netflow source and one time period. From them it rebuilds the filter string, a display name and
 * the SQL WHERE fragments that reports use. Both public constructors call ParseFilterIDString,
 * which sends each element through ParseFilter by its first two characters. Source and period go
 * to dedicated fields, and every other filter is stored by prefix. The period always passes
 * through the PeriodFilter setter so retention adjustment can apply, which is why
 * _adjustTimePeriod is set before parsing. Include and Exclude edit the stored filters afterwards,
 * and the correlation and group helpers supply extra JOIN clauses when country, domain or IP group
 * data is needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ValteMex.Logging;
using ValteMex.Netflow.Config;

namespace ValteMex.Netflow.Reporting
{
    public partial class FilterCollection : IEnumerable<INetflowFilter>
    {
        #region ReportID Constants
        /// <summary>
        /// Report identifiers; the three CBQoS ones at the end are the values
        /// CBQoSSupport.GetResourceNameByStatsID returns.
        /// </summary>
        public const string TOP_XX_APPLICATIONS = "TopXXApplications";
        public const string TOP_XX_CONVERSATIONS = "TopXXConversations";
        public const string TOP_XX_COUNTRIES = "TopXXCountries";
        public const string TOP_XX_DOMAINS = "TopXXDomains";
        public const string TOP_XX_ENDPOINTS = "TopXXEndpoints";
        public const string TOP_XX_IPGROUPS = "TopXXIPAddressGroups";
        public const string TOP_XX_PROTOCOLS = "TopXXProtocols";
        public const string TOP_XX_TOS = "TopXXTypesofService";
        public const string TOP_XX_TRANSMITTERS = "TopXXTransmitters";
        public const string TOP_XX_RECEIVERS = "TopXXReceivers";
        public const string TOP_XX_SOURCE_COUNTRIES = "TopXXTrafficSourcesbyCountry";
        public const string TOP_XX_DEST_COUNTRIES = "TopXXTrafficDestinationsbyCountry";
        public const string TOP_XX_CBQOS_PRE_POLICY = "TopXXCBQoSPrePolicyClass-maps";
        public const string TOP_XX_CBQOS_POST_POLICY = "TopXXCBQoSPostPolicyClass-maps";
        public const string TOP_XX_CBQOS_DROP_POLICY = "TopXXCBQoSDropPolicyClass-maps";

        #endregion

        #region SQL Statements

        /// <summary>
        /// Joins FlowCorrelation twice, once per flow side, using the aliases SourceCorrelation and
        /// DestCorrelation. The IP2Country and post-DNS clauses reuse the same aliases, so selected
        /// columns can name them whichever table was joined. FormatFlowCorrelationQuery uses this
        /// clause when both pre-DNS and post-DNS data are needed.
        /// </summary>
        private const string CORRELATION_JOIN_CLAUSE = " " +
                                                       "LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                                                       " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ";

        /// <summary>
        /// Post-DNS lookup for the source side only; FormatFlowCorrelationQuery pairs it with the
        /// destination clause below when both sides are wanted.
        /// </summary>
        private const string CORRELATION_JOIN_POST_DNS_SOURCE = " " +
                                                                "LEFT OUTER JOIN FlowCorrelationPostDNS AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort ";

        private const string CORRELATION_JOIN_POST_DNS_DEST = " " +
                                                              "LEFT OUTER JOIN FlowCorrelationPostDNS AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ";

        /// <summary>
        /// Finds the IP2Country row whose Low is the largest value not above the source IP sort
        /// key. For example, with rows starting at 100 and 200, a key of 150 matches the row with
        /// Low 100. The reads use NOLOCK.
        /// </summary>
        private const string CORRELATION_JOIN_IP2COUNTRY_SOURCE = " " +
                                                                  "LEFT JOIN IP2Country AS SourceCorrelation WITH(NOLOCK) ON " +
                                                                  "\r\n               SourceCorrelation.Low = ( SELECT Top 1 c.Low FROM dbo.IP2Country c WITH(NOLOCK) " +
                                                                  "\r\n               WHERE c.Low  <= SourceIPSort ORDER BY c.Low DESC)";

        private const string CORRELATION_JOIN_IP2COUNTRY_DEST = " " +
                                                                "LEFT JOIN IP2Country AS DestCorrelation WITH(NOLOCK) ON " +
                                                                "\r\n               DestCorrelation.Low = ( SELECT Top 1 c.Low FROM dbo.IP2Country c WITH(NOLOCK) " +
                                                                "\r\n               WHERE c.Low  <= DestIPSort ORDER BY c.Low DESC)";

        /// <summary>
        /// RIGHT JOIN keeps every enabled group even when no flow falls in its range; this variant
        /// matches only on the source address.
        /// </summary>
        private const string GROUPS_SIMPLESOURCEJOIN_TEMPLATE = " " +
                                                                "RIGHT JOIN IPAddressGroups AS Groups ON (Groups.Enabled=1 AND " +
                                                                "(SourceIPSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))";

        private const string GROUPS_SIMPLEDESTJOIN_TEMPLATE = " " +
                                                              "RIGHT JOIN IPAddressGroups AS Groups ON (Groups.Enabled=1 AND " +
                                                              "(DestIPSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))";

        /// <summary>
        /// A flow matches a group when either its source or its destination lies in the group's
        /// range.
        /// </summary>
        private const string GROUPS_SIMPLESOURCEDESTJOIN_TEMPLATE = " " +
                                                                    "RIGHT JOIN IPAddressGroups AS Groups ON (Groups.Enabled=1 AND (" +
                                                                    "(SourceIPSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd) OR (DestIPSort BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd))" +
                                                                    ")";

        /// <summary>
        /// Two independent group joins, aliased SourceGroups and DestGroups, so source and
        /// destination can belong to different groups; GetGroupsJoin returns this for any join type
        /// it does not name.
        /// </summary>
        private const string GROUPS_COMPLEXJOIN_TEMPLATE = " " +
                                                           "RIGHT JOIN IPAddressGroups AS SourceGroups ON (SourceGroups.Enabled=1 AND " +
                                                           "(SourceIPSort BETWEEN SourceGroups.IPRangeStart AND SourceGroups.IPRangeEnd))" +
                                                           "\r\n            " +
                                                           "RIGHT JOIN IPAddressGroups AS DestGroups ON (DestGroups.Enabled=1 AND " +
                                                           "(DestIPSort BETWEEN DestGroups.IPRangeStart AND DestGroups.IPRangeEnd))";

        #endregion

        static readonly Log _myLog = new Log();

        /// <summary>
        /// Field names that need the country (pre-DNS) correlation; CheckUsingPrePostTables matches
        /// them with List.Contains, which is case-sensitive.
        /// </summary>
        static readonly IList<string> _correlationPreDnsFields = new List<string>
                                                                 	{
                                                                 		"Country",
                                                                 		"CountryCode"
                                                                 	};
        /// <summary>
        /// Field names that need the post-DNS correlation table, matched the same case-sensitive
        /// way.
        /// </summary>
        static readonly IList<string> _correlationPostDnsFields = new List<string>
                                                                  	{
                                                                  		"Hostname",
                                                                  		"FullHostname",
                                                                  		"Domain"
                                                                  	};

        /// <summary>
        /// Filters keyed by their Prefix, so the collection holds at most one filter per prefix.
        /// Source and period filters are kept outside this dictionary.
        /// </summary>
        private readonly Dictionary<string, INetflowFilter> _filters;
        private INetflowSourceFilter _netflowSource;
        /// <summary>
        /// The effective period, which may have been shortened to fit retention; _origPeriod keeps
        /// the period exactly as it was last assigned.
        /// </summary>
        private TimePeriodFilter _period;
        private TimePeriodFilter _origPeriod;
        /// <summary>
        /// Set only by the PeriodFilter setter while adjustment is on; when adjustment is off the
        /// setter leaves it unchanged.
        /// </summary>
        private bool _timePeriodIsAdjusted;
        private bool _adjustTimePeriod;
        /// <summary>
        /// Both join flags are computed only while parsing; later Add, Include or Exclude calls do
        /// not update them.
        /// </summary>
        private bool _requiresCorrelationJoin;
        private bool _requiresGroupsJoin;
        private bool _turnOnProgressiveCharts;
        /// <summary>
        /// Both directions are on by default; only a flow direction ("FD") element parsed from the
        /// filter string can turn one off.
        /// </summary>
        private bool _ingress = true;
        private bool _egress = true;

        /// <summary>
        /// Assigns _period directly, bypassing the PeriodFilter setter. No retention check runs and
        /// _origPeriod stays null, which the AdjustTimePeriod setter handles by falling back to the
        /// current period.
        /// </summary>
        protected FilterCollection()
        {
            _filters = new Dictionary<string, INetflowFilter>();
            _period = new TimePeriodFilter("T:Last 15 Minutes");
        }

        public FilterCollection(string filterID)
        {
            // Removes the "Q:" element and its trailing semicolon. For "N:1;Q:x;T:Today" it
            // removes "Q:x;". If no semicolon follows, the element and the semicolon before it
            // are removed up to the end of the string.
            var qIndex = filterID.IndexOf("Q:");
            // An element that starts the string and has no semicolon after it removes everything
            // from position zero. That leaves an empty string, and parsing then fails inside
            // ParseFilter.
            if (qIndex > -1)
            {
                //we deliberately ignore the Q: part of the filter
                var semicolonIndex = filterID.IndexOf(';', qIndex);
                filterID = semicolonIndex > -1
                    ? filterID.Remove(qIndex, semicolonIndex - qIndex + 1)
                    : filterID.Remove(qIndex > 0 ? qIndex - 1 : qIndex);
            }
            _filters = new Dictionary<string, INetflowFilter>();
            // Must be set before parsing, because the PeriodFilter setter that parsing calls reads
            // this flag to decide whether to adjust the period.
            _adjustTimePeriod = true;
            ParseFilterIDString(filterID);
        }

        /// <summary>
        /// Unlike the single-argument constructor, this one passes the string to the parser
        /// unchanged and lets the caller choose whether retention adjustment applies.
        /// </summary>
        public FilterCollection(string filterID, bool AdjustTimePeriod)
        {
            _filters = new Dictionary<string, INetflowFilter>();
            _adjustTimePeriod = AdjustTimePeriod;
            ParseFilterIDString(filterID);
        }

        /// <summary>
        /// True when the most recent period assignment, made with adjustment on, fell outside the
        /// retention setting and was replaced by an adjusted period.
        /// </summary>
        public virtual bool TimePeriodIsAdjusted
        {
            get
            {
                return _timePeriodIsAdjusted;
            }
        }

        public virtual bool AdjustTimePeriod
        {
            get { return _adjustTimePeriod; }
            // Reassigns the period so the retention check runs again under the new flag.
            // Rebuilding from _origPeriod undoes an earlier adjustment instead of adjusting an
            // already shortened period.
            set
            {
                _adjustTimePeriod = value;
                if (PeriodFilter != null)
                {
                    PeriodFilter = new TimePeriodFilter((_origPeriod ?? PeriodFilter).FilterID);
                }
            }
        }

        /// <summary>
        /// Rebuilds the string form in a fixed layout: view-definition filters, then the source,
        /// then the effective period, then the remaining filters. Filters in each group appear in
        /// dictionary enumeration order. For an application filter on port 80 the result looks like
        /// "A:80;&lt;source&gt;;&lt;period&gt;". Because the period comes from _period, a period
        /// that was adjusted appears in its adjusted form.
        /// </summary>
        public virtual string FilterID
        {
            get
            {
                var filterString = new StringBuilder();
                var delimeter = string.Empty;

                //Append the ViewDefinition filters first
                foreach (var item in _filters.Values)
                {
                    if (item.IsViewDefinition)
                    {
                        filterString.Append(delimeter).Append(item.FilterID);
                        delimeter = ";";
                    }
                }

                // From here on the delimiter is always ";", so the period element is always
                // preceded by a semicolon; GetFilterID relies on this.
                filterString.Append(delimeter).Append(_netflowSource.FilterID);
                delimeter = ";";
                filterString.Append(delimeter).Append(PeriodFilter.FilterID);

                //Append the non-ViewDefinition filters last
                foreach (var item in _filters.Values)
                {
                    if (!item.IsViewDefinition)
                    {
                        filterString.Append(delimeter).Append(item.FilterID);
                    }
                }

                return filterString.ToString();
            }
        }

        /// <summary>
        /// Produces "&lt;period SQL&gt; AND &lt;filter&gt; AND ... AND &lt;source&gt;", with every
        /// filter given the collection's ingress and egress flags.
        /// </summary>
        public virtual string FilterSQL
        {
            get
            {
                var outSQL = new StringBuilder();
                outSQL.Append(PeriodFilter.FilterSQL(Ingress, Egress));
                return AppendFilters(outSQL);
            }
        }

        /// <summary>
        /// Get the Filter SQL for the current interval of an Incremental Chart
        /// </summary>
        public string GetIntervalFilterSQL()
        {
            var outSQL = new StringBuilder();
            outSQL.Append(PeriodFilter.GetIntervalFilterSQL());
            return AppendFilters(outSQL);
        }

        /// <summary>
        /// Get the Filter SQL for the previous interval of an Incremental Chart
        /// </summary>
        public string GetPreviousIntervalFilterSQL()
        {
            var outSQL = new StringBuilder();
            outSQL.Append(PeriodFilter.GetPreviousIntervalFilterSQL());
            return AppendFilters(outSQL);
        }

        /// <summary>
        /// Filters that return null or empty SQL are skipped so no empty AND term is written. The
        /// source clause is always appended last, with no such check.
        /// </summary>
        private string AppendFilters(StringBuilder outSQL)
        {
            const string sqlAnd = " AND ";
            foreach (var filterKeyValuePair in _filters)
            {
                string filterSQL = filterKeyValuePair.Value.FilterSQL(Ingress, Egress);
                if (!string.IsNullOrEmpty(filterSQL))
                {
                    outSQL.Append(sqlAnd).Append(filterSQL);
                }
            }

            outSQL.Append(sqlAnd).Append(_netflowSource.FilterSQL(Ingress, Egress));
            return outSQL.ToString();
        }

        /// <summary>
        /// Returns the start time of the current interval in a given progressively loaded table
        /// </summary>
        public string GetIntervalStartTime()
        {
            return PeriodFilter.GetIntervalStartTime();
        }

        /// <summary>
        /// Returns the start time of the previous interval in a given progressively loaded table
        /// </summary>
        public string GetPreviousIntervalStartTime()
        {
            return PeriodFilter.GetPreviousIntervalStartTime();
        }

        /// <summary>
        /// Reflects the flags of the filters seen while parsing, not filters added later.
        /// </summary>
        public virtual bool RequiresCorrelationJoin
        {
            get { return _requiresCorrelationJoin; }
        }

        public virtual bool RequiresGroupsJoin
        {
            get { return _requiresGroupsJoin; }
        }

        /// <summary>
        /// Maps the requested join type to one of the group JOIN templates; any value other than
        /// the three simple ones yields the two-alias complex join.
        /// </summary>
        public virtual string GetGroupsJoin(GropJoinType joinType)
        {
            switch (joinType)
            {
                case GropJoinType.SimpleSource: return GROUPS_SIMPLESOURCEJOIN_TEMPLATE;
                case GropJoinType.SimpleDest: return GROUPS_SIMPLEDESTJOIN_TEMPLATE;
                case GropJoinType.SimpleSourceDest: return GROUPS_SIMPLESOURCEDESTJOIN_TEMPLATE;
                default: return GROUPS_COMPLEXJOIN_TEMPLATE;
            }
        }

        public virtual INetflowSourceFilter NetflowSource
        {
            get { return _netflowSource; }
        }

        /// <summary>
        /// The getter builds a TimePeriod from the effective period's name. The setter builds the
        /// string "T:" plus the period name and assigns it through PeriodFilter, so retention
        /// adjustment still applies.
        /// </summary>
        public TimePeriod Period
        {
            get
            {
                var result = new TimePeriod(_period.FilterName);
                return result;
            }
            set { PeriodFilter = new TimePeriodFilter("T:" + value.PeriodName); }
        }

        public TimePeriodFilter PeriodFilter
        {
            get { return _period; }
            set
            {
                // Rejects null with a NullReferenceException before any state changes, so the
                // previous period is left intact.
                if (value == null)
                {
                    throw new NullReferenceException("PeriodFilter must be set to an instance of TimePeriodFilter.");
                }
                _origPeriod = value;

                if (_adjustTimePeriod)
                {
                    // If the requested period falls outside the retention setting it is swapped
                    // for the adjusted copy; otherwise the requested period is used as is. With
                    // adjustment off, the requested period is always used.
                    if (!TimePeriodSettingsHelper.FallsWithinRetentionSetting(_origPeriod.Period))
                    {
                        _timePeriodIsAdjusted = true;
                        _period = TimePeriodSettingsHelper.AdjustToRetentionSetting(_origPeriod);
                    }
                    else
                    {
                        _timePeriodIsAdjusted = false;
                        _period = _origPeriod;
                    }
                }
                else
                {
                    _period = _origPeriod;
                }
            }
        }

        public bool TurnOnProgressiveCharts
        {
            get { return _turnOnProgressiveCharts; }
            set { _turnOnProgressiveCharts = value; }
        }

        public bool Ingress
        {
            get { return _ingress; }
        }

        public bool Egress
        {
            get { return _egress; }
        }

        /// <summary>
        /// Returns true only when progressive charts are requested and the module runs
        /// asynchronously. The resource name is looked up with its spaces removed, so "Top XX
        /// Applications" becomes "TopXXApplications". A name missing from the settings defaults to
        /// true; a name that is present uses its stored value.
        /// </summary>
        public static bool LoadByIntervals(string resourceName, bool progressiveCharts)
        {
            if (progressiveCharts && ModuleConfig.UseAsync)
            {
                Dictionary<string, bool> loadByIntervals = ModuleConfig.LoadByIntervals;
                return !loadByIntervals.ContainsKey(resourceName.Replace(" ", "")) || loadByIntervals[resourceName.Replace(" ", "")];
            }
            return false;
        }


        /// <summary>
        /// Gets the Filter ID of the Current Filter. If removePeriod is set to true it will not include the period information.
        /// </summary>
        /// <param name="removePeriod">If set to <b>True</b> it will not include the period information.</param>
        /// <returns>Will return a string representation of the FilterID</returns>
        public string GetFilterID(bool removePeriod)
        {
            if (removePeriod)
                return Regex.Replace(FilterID, ";T:[^;]*", string.Empty);
            else
                return FilterID;

        }

        /// <summary>
        /// Resets the join flags, source and period before reading the elements, so parsing always
        /// starts from a clean state. The ingress and egress flags are not reset here.
        /// </summary>
        private void ParseFilterIDString(string filterID)
        {
            _requiresCorrelationJoin = false;
            _requiresGroupsJoin = false;
            _netflowSource = null;
            _period = null;
            _origPeriod = null;

            try
            {
                // Every piece between semicolons is parsed, so an empty piece, for example from a
                // trailing ";", reaches ParseFilter and fails there.
                var filters = filterID.Split(";".ToCharArray());

                foreach (string aFilter in filters)
                {
                    var filterInstance = ParseFilter(aFilter);

                    // A second source or a second period element throws ArgumentException. A
                    // repeated prefix for any other filter fails in Add, because Dictionary.Add
                    // rejects duplicate keys.
                    if (filterInstance is INetflowSourceFilter)
                    {
                        if (_netflowSource != null)
                        {
                            throw new ArgumentException("Cannot specify multiple Netflow sources in a filter string.");
                        }
                        _netflowSource = (INetflowSourceFilter)filterInstance;
                    }
                    else if (filterInstance is TimePeriodFilter)
                    {
                        if (_period != null)
                        {
                            throw new ArgumentException("Cannot specify multiple time periods in a filter string.");
                        }
                        // Assigned through the setter, not the field, so retention adjustment and
                        // _origPeriod are handled the same way as for later assignments.
                        PeriodFilter = (TimePeriodFilter)filterInstance;
                    }
                    else
                    {
                        if (filterInstance is FlowDirectionFilter)
                        {
                            FlowDirectionFilter filter = (FlowDirectionFilter)filterInstance;
                            // Each flag is set by a bitwise test on the direction. A direction of
                            // Ingress alone turns Egress off, and a direction that sets neither
                            // bit throws.
                            _ingress = (filter.Direction & FlowDirectionFilter.FlowDirectionType.Ingress) == FlowDirectionFilter.FlowDirectionType.Ingress;
                            _egress = (filter.Direction & FlowDirectionFilter.FlowDirectionType.Egress) == FlowDirectionFilter.FlowDirectionType.Egress;

                            if (!_ingress && !_egress)
                                throw new InvalidOperationException("Both ingress and egress can't be false");
                        }
                        Add(filterInstance);
                        if (filterInstance.RequiresCorrelationJoin)
                        {
                            _requiresCorrelationJoin = true;
                        }
                        // Group filters are the only ones that make RequiresGroupsJoin true.
                        if (filterInstance is IPAddressGroupFilter)
                        {
                            _requiresGroupsJoin = true;
                        }
                    }
                }
                // When the string has no "T:" element, a period built by the parameterless
                // TimePeriodFilter constructor is used, still passing through the setter.
                if (_period == null)
                {
                    PeriodFilter = new TimePeriodFilter();
                }
            }
            catch (Exception)
            {
                throw;
            }

            // Checked after the loop so the source may appear anywhere in the string; a string
            // without one is rejected.
            if (_netflowSource == null)
            {
                throw new ArgumentException("Missing Netflow source.");
            }
        }

        /// <summary>
        /// Chooses the filter type from the first two characters, upper-cased. Most prefixes end in
        /// a colon, but "L1", "TS", "FD" and "CM" are two letters. An unknown prefix returns null.
        /// Any exception, including Substring failing on a piece shorter than two characters, is
        /// rethrown as ArgumentException that quotes the piece.
        /// </summary>
        private static INetflowFilter ParseFilter(string myFilterID)
        {
            try
            {
                INetflowFilter newFilter = null;
                switch (myFilterID.Substring(0, 2).ToUpper())
                {
                    case "A:":
                        newFilter = new ApplicationFilter(myFilterID);
                        break;
                    case "D:":
                        newFilter = new DomainFilter(myFilterID);
                        break;
                    case "P:":
                        newFilter = new ProtocolFilter(myFilterID);
                        break;
                    case "E:":
                        newFilter = new EndpointFilter(myFilterID);
                        break;
                    case "G:":
                        newFilter = new IPAddressGroupFilter(myFilterID);
                        break;
                    case "L1":
                        newFilter = new CountryFilter(myFilterID);
                        break;
                    case "T:":
                        newFilter = new TimePeriodFilter(myFilterID);
                        break;
                    case "N:":
                        newFilter = new NodeFilter(myFilterID);
                        break;
                    case "TS":
                        newFilter = new TypeOfServiceFilter(myFilterID);
                        break;
                    case "I:":
                        newFilter = new InterfaceFilter(myFilterID);
                        break;
                    case "FD":
                        newFilter = new FlowDirectionFilter(myFilterID);
                        break;
                    case "CM":
                        newFilter = new CBQoSClassMapFilter(myFilterID);
                        break;
                }

                return newFilter;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Failure to parse filter string \"" + myFilterID + "\".", ex);
            }
        }


        /// <summary>
        /// Builds an INetflowFilter instance out of provided parameters.
        /// </summary>
        /// <param name="prefix">Filter prefix string, e.g. "A:"</param>
        /// <param name="ids">A list of filter values or ids, e.g. port number.</param>
        /// <param name="exclusive">Determines whether the filter must be exclusive or not.</param>
        /// <returns>For performance reasons, this method doesn't perform any validation
        /// of the input parameters so the invalid combinations are possible - for instance, 
        /// INetflowFilter instance can be built off an empty ids collection.</returns>
        private static INetflowFilter BuildFilter(string prefix, IEnumerable<string> ids, bool exclusive)
        {
            // Rebuilds a filter string and parses it. For prefix "A:", ids {"80","443"} and
            // exclusive set, it parses "A:~80,443".
            var sb = new StringBuilder(prefix);
            string delimeter = string.Empty;
            
            if (exclusive)
            {
                sb.Append("~");
            }

            foreach (var id in ids)
            {
                sb.Append(delimeter).Append(id);
                delimeter = ",";
            }
            
            return ParseFilter(sb.ToString());
        }

        /// <summary>
        /// Keyed by the filter's own Prefix, so adding a second filter with the same prefix throws.
        /// The join flags are not updated here.
        /// </summary>
        public void Add(INetflowFilter filter)
        {
            _filters.Add(filter.Prefix, filter);
        }

        /// <summary>
        /// An unrecognised prefix makes ParseFilter return null, so reading Prefix then throws
        /// NullReferenceException.
        /// </summary>
        public void Add(string filterID)
        {
            var filter = ParseFilter(filterID);
            _filters.Add(filter.Prefix, filter);
        }

        public void Remove(string prefix)
        {
            _filters.Remove(prefix);
        }

        /// <summary>
        /// Delegates to the stored filter's Include. ApplicationFilter, for example, adds ids to an
        /// inclusive list and removes them from an exclusive one. If that empties the list, the
        /// whole filter is dropped: an exclusive "A:~80" given ["80"] becomes no application filter
        /// at all.
        /// </summary>
        public void Include(string prefix, string[] ids)
        {
            if (_filters.ContainsKey(prefix))
            {
                _filters[prefix].Include(ids);
                if (_filters[prefix].FilterIDs.Length == 0)
                {
                    _filters.Remove(prefix);
                }
            }
            //no need to add new filter, because "inclusive" filter's semantic is the following:
            //it is the filter that limits reports data to only things that it knows
            //so if a particular filter doesn't exist in the collection, what we want
            //in resultant dataset is just nothing.
        }

        /// <summary>
        /// An inclusive filter emptied by Exclude would match nothing, so it is replaced by an
        /// exclusive filter of the ids just excluded. For example, "A:80" given ["80"] becomes
        /// "A:~80". The old entry is removed first, or the Add would hit a duplicate key.
        /// </summary>
        public void Exclude(string prefix, string[] ids)
        {
            if (_filters.ContainsKey(prefix))
            {
                _filters[prefix].Exclude(ids);
                if (_filters[prefix].FilterIDs.Length == 0)
                {
                    _filters.Remove(prefix);

                    var epsilonFilter = BuildFilter(prefix, ids, true);
                    _filters.Add(epsilonFilter.Prefix, epsilonFilter);
                }
            }
            //if such a filter doesn't exist, we need to add is, because 
            //absence of exclusive filter means that we want nothing to be excluded 
            //with the ones in our list, so we are going to include them into a resulting 
            //dataset.
            else
            {
                var epsilonFilter = BuildFilter(prefix, ids, true);
                _filters.Add(epsilonFilter.Prefix, epsilonFilter);
            }

        }

        /// <summary>
        /// Passes an empty prefix, so every stored filter's name is included.
        /// </summary>
        public virtual string GetFilterName()
        {
            return GetFilterName(string.Empty);
        }

        /// <summary>
        /// Gets the Filter Name of the Current Filter, excluding a specific filter
        /// </summary>
        /// <param name="excludePrefix">Prefix to exclude</param>
        /// <returns>Will return a string representation of the FilterName</returns>
        public virtual string GetFilterName(string excludePrefix)
        {
            string delimeter = string.Empty;
            var result = new StringBuilder();
            foreach (var filter in _filters.Values)
            {
                if (!filter.Prefix.Equals(excludePrefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    result.Append(delimeter).Append(filter.FilterName);
                    delimeter = Environment.NewLine;
                }
            }
            result.Append(delimeter).Append(_netflowSource.FilterName);

            return result.ToString();
        }

        /// <summary>
        /// This is called by the DataAccessLayer objects as they create SQL Statements to point to the evil FlowCorrelation table so that you can query off Endpoint Name, Country etc.
        /// </summary>
        /// <param name="fields">multiple params, each param being a string that needs to be evaluated.  If the strings match
        /// one of the variables in the FilterCollection class, then the SQL will have the evil FlowCorrelation table
        /// </param>
        public string GetCorrelationJoin(params string[] fields)
        {
            bool useCorrelationPreDNS, useCorrelationPostDNS;
            CheckUsingPrePostTables(out useCorrelationPreDNS, out useCorrelationPostDNS, fields);
            return FormatFlowCorrelationQuery(useCorrelationPreDNS, useCorrelationPostDNS, true, true);
        }

        /// <summary>
        /// A field in either list turns on the matching correlation. A CountryFilter or
        /// DomainFilter in the collection turns it on as well, whatever fields were asked for. Only
        /// the stored filters are enumerated, not the source or the period.
        /// </summary>
        private void CheckUsingPrePostTables(out bool useCorrelationPreDNS, out bool useCorrelationPostDNS, params string[] fields)
        {
            useCorrelationPreDNS = false;
            useCorrelationPostDNS = false;
            foreach (var field in fields)
            {
                if (_correlationPreDnsFields.Contains(field))
                {
                    useCorrelationPreDNS = true;
                }
                if (_correlationPostDnsFields.Contains(field))
                {
                    useCorrelationPostDNS = true;
                }
            }
            foreach (var filter in this)
            {
                if (filter is CountryFilter)
                {
                    useCorrelationPreDNS = true;
                }

                if (filter is DomainFilter)
                {
                    useCorrelationPostDNS = true;
                }
            }
        }

        /// <summary>
        /// With both kinds of data needed, the single FlowCorrelation clause is used and both sides
        /// are required, otherwise it throws. With only one kind needed, each side's clause is
        /// added if requested, joined by a newline. With neither needed, the result is empty.
        /// </summary>
        private string FormatFlowCorrelationQuery(bool useCorrelationPreDNS, bool useCorrelationPostDNS, bool source, bool dest)
        {
            string output = string.Empty;

            if (useCorrelationPreDNS && useCorrelationPostDNS)
            {

                if (!(source && dest))
                {
                    throw new ArgumentException("source and dest can't be false");
                }

                output = CORRELATION_JOIN_CLAUSE;

            }
            else if (useCorrelationPreDNS)
            {
                output =
                    (source ? CORRELATION_JOIN_IP2COUNTRY_SOURCE : "") + Environment.NewLine +
                    (dest ? CORRELATION_JOIN_IP2COUNTRY_DEST : "");

            }
            else if (useCorrelationPostDNS)
            {
                output =
                    (source ? CORRELATION_JOIN_POST_DNS_SOURCE : "") + Environment.NewLine +
                    (dest ? CORRELATION_JOIN_POST_DNS_DEST : "");
            }


            return output;
        }

        /// <summary>
        /// When a country or domain filter exists, both sides are joined. Otherwise useFirstJoin
        /// true joins only the source side and false joins only the destination side. Requesting
        /// both pre-DNS and post-DNS fields without such a filter therefore throws in
        /// FormatFlowCorrelationQuery.
        /// </summary>
        public string GetCorrelationJoin(bool useFirstJoin, params string[] fields)
        {
            string output;

            bool useCorrelationPreDns, useCorrelationPostDns;
            CheckUsingPrePostTables(out useCorrelationPreDns, out useCorrelationPostDns, fields);

            if (CheckForDoubleJoin())
            {
              output = FormatFlowCorrelationQuery(useCorrelationPreDns, useCorrelationPostDns, true, true);
            }
            else
            {
                output = FormatFlowCorrelationQuery(useCorrelationPreDns, useCorrelationPostDns, useFirstJoin, !useFirstJoin);
            }

            return output;
            }

        /// <summary>
        /// Stops at the first country or domain filter found.
        /// </summary>
        private bool CheckForDoubleJoin()
        {
            foreach (INetflowFilter filter in this)
            {
                if (filter is CountryFilter || filter is DomainFilter)
                {
                    //route to source and destination if a country or domain filter is present
                    return true;

                }
            }

            return false;
        }


        #region IEnumerable<INetflowFilter> Members

        /// <summary>
        /// Enumerates only the filters stored by prefix; the source and period filters are not
        /// included.
        /// </summary>
        public IEnumerator<INetflowFilter> GetEnumerator()
        {
            return _filters.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _filters.Values.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Static functions for support of CBQoS
        /// </summary>
        public static class CBQoSSupport
        {
            /// <summary>
            /// Public static fields that can be reassigned, so GetResourceNameByStatsID compares
            /// against their current values.
            /// </summary>
            public static string PrePolicyStatsName = "cbQosCMPrePolicyByte64";
            public static string PostPolicyStatsName = "cbQosCMPostPolicyByte64";
            public static string DropPolicyStatsName = "cbQosCMDropByte64";


            /// <summary>
            /// Compares case-insensitively: "CBQOSCMDROPBYTE64" maps to TOP_XX_CBQOS_DROP_POLICY.
            /// Any unmatched id, including null or empty, throws ArgumentException.
            /// </summary>
            public static string GetResourceNameByStatsID(string statsId)
            {
                string resourceName = "";
                if (String.Compare(statsId, PrePolicyStatsName, true) == 0)
                {
                    resourceName = TOP_XX_CBQOS_PRE_POLICY;
                }
                else if (String.Compare(statsId, PostPolicyStatsName, true) == 0)
                {
                    resourceName = TOP_XX_CBQOS_POST_POLICY;
                }
                else if (String.Compare(statsId, DropPolicyStatsName, true) == 0)
                {
                    resourceName = TOP_XX_CBQOS_DROP_POLICY;
                }
                else
                {
                    throw new ArgumentException(String.Format("Invalid statsID {0}", statsId));
                }
                return resourceName;
            }  
        }   

    }
}
