/*
 * Exposes one network flow endpoint, identified by an "NE:" key, as a COM object that ASP pages
 * can query for properties, chart SQL and top-N reports. Setting NetObjectID must come first: it
 * parses the key into the endpoint's sort address, looks up its hostname and builds the filter
 * collection. Every later call reads that state. GetProperty resolves a name against the current
 * report row, then the shared properties, then endpoint-specific lookups and traffic totals. The
 * chart methods and the Execute methods use the same filters and address to build SQL or replace
 * the inherited Report, and TopConversations walks that report twice to write an HTML table to the
 * ASP response.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using ValteMex.Netflow.Reporting;
using ValteMex.Logging;

namespace NetflowCOMInterop
{
    /// <summary>
    /// The fixed GUID, the ProgId and the AutoDual class interface register the class under a
    /// stable COM identity, so script callers can create it by name and call its members
    /// late-bound.
    /// </summary>
    [
    Guid("05D8775D-ABD3-4d63-B868-91C83A440677"),
    ClassInterface(ClassInterfaceType.AutoDual),
    ProgId("NetflowCOMInterop.NetflowEndpoint")
    ]
    public class NetflowEndpoint : NetflowObject, OrionNPMWeb._OrionNPMObject
    {
        /// <summary>
        /// Each endpoint instance gets its own logger; the parsing errors and unknown-property
        /// messages below go through it.
        /// </summary>
        private Log myLog = new Log();

        /// <summary>
        /// Holds the full key exactly as given to NetObjectID, and Key returns it unchanged.
        /// </summary>
        private string _netObjectKey;
        /// <summary>
        /// Holds the hostname resolved from _ipSort; Name, Title and the hostname properties all
        /// read it, and Refresh overwrites it.
        /// </summary>
        private string _hostname;
        /// <summary>
        /// Holds the endpoint address in sort form; every SQL fragment, lookup and link below is
        /// keyed on it.
        /// </summary>
        private string _ipSort;

        public string NetObjectID
        {
            get { return _netObjectKey; }
            set
            {
                // Only keys with this exact prefix are accepted; anything else is logged at debug
                // level and rejected with ArgumentException before any field is set.
                if (value.StartsWith("NE:"))
                {
                    _netObjectKey = value;
                    try
                    {
                        // After "NE:" the pattern accepts either ten to twelve digits, taken as a
                        // sort value as-is, or a dotted four-part address. Anything after the
                        // match, such as a ";" suffix, is ignored here.
                        string regexPattern = "^NE:((\\d{10,12})|(\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}))";
                        _ipSort = Regex.Match(value, regexPattern).Value.Substring(3);
                        if (_ipSort.Contains("."))
                        {
                            //this is an IP address not an IPSort, convert it.
                            _ipSort = Utils.IPSortFromIP(_ipSort);
                        }
                        // The hostname is resolved once, at key time; later calls reuse it until
                        // Refresh runs.
                        _hostname = LookupFunctionsDAL.LookupHostname(_ipSort);
                        _filters = new FilterCollection(_netObjectKey.Substring(1));
                        // The account check runs against the flow source that the filters picked.
                        // If it throws, the exception goes through the same log-and-rethrow path
                        // as a parse failure.
                        CheckForAccountLimitations(_filters.NetflowSource);
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged with the offending key and then rethrown
                        // unchanged, so the COM caller still sees the failure.
                        myLog.Error(string.Format("Failed to construct a NetflowEndpoint with key \"{0}\": \"{1}\".", value, ex.Message), ex);
                        throw;
                    }
                }
                else
                {
                    myLog.DebugFormat("Failed to construct a NetflowEndpoint with key \"{0}\".", value);
                    throw new ArgumentException("Cannot construct a NetflowEndpoint from a key that does not begin with \"NE:\".");
                }
            }
        }

        /// <summary>
        /// This constant matches the View=NetflowEndpoint value used in the links built by Title
        /// and TopConversations.
        /// </summary>
        public override string ViewType
        {
            get { return "NetflowEndpoint"; }
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public override string GetProperty([In(), MarshalAs(UnmanagedType.BStr)] string Property, [In(), MarshalAs(UnmanagedType.VariantBool)] bool Cooked = true, [In(), MarshalAs(UnmanagedType.VariantBool)] bool HTML = true)
        {
            string name = string.Empty;
            string macro = string.Empty;
            MacroParser.SplitToNameAndMethod(Property, out name, out macro);

            // The current report row is checked first, so a column with the same name as a case
            // below takes precedence whenever a row is present.
            string value = GetRowProperty(name);
            if (!string.IsNullOrEmpty(value))
            {
                return MacroParser.ParseMacro(macro, value, Cooked, HTML);
            }

            // A null or empty result from either earlier source falls through to the
            // endpoint-specific switch; a real but empty value cannot stop the search.
            value = GetCommonProperty(name);
            if (!string.IsNullOrEmpty(value))
            {
                return MacroParser.ParseMacro(macro, value, Cooked, HTML);
            }

            // Only this switch is case-insensitive; several spellings map to the same value. Some
            // cases return raw text without applying the macro.
            switch (name.ToLowerInvariant())
            {
                case "name":
                    return Name;

                case "endpoint name":
                case "endpointname":
                case "hostname":
                case "reversedns":
                case "dns":
                    return _hostname;

                // Builds a key of a different object type from the same sort value, e.g. "E:"
                // followed by _ipSort.
                case "endpointid":
                    return "E:" + _ipSort;

                case "ip":
                case "ipaddress":
                case "ip address":
                case "ip_address":
                    return MacroParser.ParseMacro(macro, Utils.IPFromIPSort(_ipSort), Cooked, HTML);

                case "ipsort":
                case "ipaddresssort":
                    return _ipSort;

                case "paramstring":
                case "param string":
                case "param_string":
                    // Returns the dotted address and the hostname as attribute-style text padded
                    // with spaces, without macro formatting.
                    return string.Format(" IP=\"{0}\" Hostname=\"{1}\" ", Utils.IPFromIPSort(_ipSort), _hostname);

                case "ipaddressgroupid":
                    return MacroParser.ParseMacro(macro, LookupFunctionsDAL.LookupIPAddressGroup(_ipSort), Cooked, HTML);

                case "ipaddressgroupname":
                    // This takes two lookups: first the group id for the address, then the name of
                    // that group.
                    return MacroParser.ParseMacro(macro, LookupFunctionsDAL.LookupIPAddressGroupName(LookupFunctionsDAL.LookupIPAddressGroup(_ipSort)), Cooked, HTML);

                case "domain":
                    return MacroParser.ParseMacro(macro, LookupFunctionsDAL.LookupDomain(_ipSort), Cooked, HTML);

                case "countrycode":
                case "country code":
                    return MacroParser.ParseMacro(macro, LookupFunctionsDAL.LookupCountryCode(_ipSort), Cooked, HTML);

                case "country":
                    // As with the group name, the country code is looked up first and then turned
                    // into a name.
                    return MacroParser.ParseMacro(macro, LookupFunctionsDAL.LookupCountryName(LookupFunctionsDAL.LookupCountryCode(_ipSort)), Cooked, HTML);

                // Received totals match flows whose destination is this endpoint; the transmitted
                // cases below match on source instead. Both totals are limited by the current
                // filters.
                case "totaltrafficrxbytes":
                    {
                        long bytes = ScalarReports.GetTotalBytes(_filters, string.Format(" (DestIPSort={0}) ", _ipSort));
                        value = bytes.ToString();
                        // As in the other cases, the method suffix chooses the formatting.
                        return MacroParser.ParseMacro(macro, value, Cooked, HTML);
                    }

                case "totaltraffictxbytes":
                    {
                        long bytes = ScalarReports.GetTotalBytes(_filters, string.Format(" (SourceIPSort={0}) ", _ipSort));
                        value = bytes.ToString();
                        return MacroParser.ParseMacro(macro, value, Cooked, HTML);
                    }

                case "totaltrafficrxpackets":
                    {
                        long packets = ScalarReports.GetTotalPackets(_filters, string.Format(" (DestIPSort={0}) ", _ipSort));
                        value = packets.ToString();
                        return MacroParser.ParseMacro(macro, value, Cooked, HTML);
                    }

                case "totaltraffictxpackets":
                    {
                        long packets = ScalarReports.GetTotalPackets(_filters, string.Format(" (SourceIPSort={0}) ", _ipSort));
                        value = packets.ToString();
                        return MacroParser.ParseMacro(macro, value, Cooked, HTML);
                    }

                case "lasttransmittedtraffic":
                    {
                        DateTime time = ScalarReports.GetLastTrafficTime(_filters, string.Format(" (SourceIPSort={0}) ", _ipSort));
                        // DateTime.ToString uses the current culture's format before the macro
                        // sees it.
                        value = time.ToString();
                        return MacroParser.ParseMacro(macro, value, Cooked, HTML);
                    }

                case "lastreceivedtraffic":
                    {
                        DateTime time = ScalarReports.GetLastTrafficTime(_filters, string.Format(" (DestIPSort={0}) ", _ipSort));
                        value = time.ToString();
                        return MacroParser.ParseMacro(macro, value, Cooked, HTML);
                    }

                // An unknown name is logged at debug level and yields an empty string, not an
                // exception.
                default:
                    myLog.DebugFormat("Could not find property \"{0}\"", name);
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds two grouped selects over this flow source's detail table. The first sums bytes
        /// where the endpoint is the destination and fills only RecvBytes. The second does the same
        /// for the source and fills only XmitBytes. The outer query then groups by time, so a time
        /// present in both halves becomes one row with both columns, since SUM ignores the NULLs.
        /// </summary>
        protected override string GetTotalBytesChartSQL()
        {
            StringBuilder union = new StringBuilder();
            StringBuilder result = new StringBuilder();
            union.Append(" SELECT StartTime AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ");
            union.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            // The two correlation joins are added only when the filter collection says it needs
            // them, and they are added identically in both halves of the union.
            if (_filters.RequiresCorrelationJoin)
            {
                union.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                              " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            // FilterSQL is appended directly after this AND, so it has to supply a complete
            // condition.
            union.Append(string.Format(" WHERE (DestIPSort={0}) AND ", _ipSort));
            union.Append(_filters.FilterSQL);
            union.Append(" GROUP BY StartTime ");
            union.Append("\n UNION ALL \n");
            union.Append(" SELECT StartTime AS DateTime, NULL AS RecvBytes, SUM(TotalBytes) AS XmitBytes ");
            union.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                union.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                              " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            union.Append(string.Format(" WHERE (SourceIPSort={0}) AND ", _ipSort));
            union.Append(_filters.FilterSQL);
            union.Append(" GROUP BY StartTime ");

            result.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            // The union is passed through the time-period helper before wrapping; the outer SELECT
            // only depends on it keeping the DateTime, RecvBytes and XmitBytes columns.
            result.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(union.ToString(), _filters));
            result.Append(" ) AS FlowStats ");
            result.Append(" GROUP BY [DateTime] ");
            result.Append(" ORDER BY [DateTime] ");

            return result.ToString();
        }

        /// <summary>
        /// Same shape as the bytes chart but over TotalPackets, with RecvPackets and XmitPackets
        /// columns.
        /// </summary>
        protected override string GetTotalPacketsChartSQL()
        {
            StringBuilder union = new StringBuilder();
            StringBuilder result = new StringBuilder();
            union.Append(" SELECT StartTime AS DateTime, SUM(TotalPackets) AS RecvPackets, NULL AS XmitPackets ");
            union.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                union.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                             " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            union.Append(string.Format(" WHERE (DestIPSort={0}) AND ", _ipSort));
            union.Append(_filters.FilterSQL);
            union.Append(" GROUP BY StartTime ");
            union.Append("\n UNION ALL \n");
            union.Append(" SELECT StartTime AS DateTime, NULL AS RecvPackets, SUM(TotalPackets) AS XmitPackets ");
            union.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                union.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                             " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            union.Append(string.Format(" WHERE (SourceIPSort={0}) AND ", _ipSort));
            union.Append(_filters.FilterSQL);
            union.Append(" GROUP BY StartTime ");

            result.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");
            result.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(union.ToString(), _filters));
            result.Append(" ) AS FlowStats ");
            result.Append(" GROUP BY [DateTime] ");
            result.Append(" ORDER BY [DateTime] ");

            return result.ToString();
        }

        /// <summary>
        /// Counts distinct sources that sent traffic to this endpoint, per sample interval. Only
        /// the received direction is queried, so there is no union here.
        /// </summary>
        protected override string GetUniqueVisitorsChartSQL()
        {
            StringBuilder union = new StringBuilder();
            StringBuilder result = new StringBuilder();
            // StartTime as float counts days, and 1440 / sampleMinutes is the number of buckets
            // per day. Example with 15-minute samples: 96 buckets, and 10:07 is 0.4215 of a day,
            // so 0.4215 × 96 = 40.46. That floors to 40, and 40 / 96 = 0.41667, which is 10:00.
            string groupByTime = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(_filters.Period));
            union.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(groupByTime).Append(" AS DateTime ");
            union.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                union.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                             " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            union.Append(string.Format(" WHERE (DestIPSort={0}) AND ", _ipSort));
            union.Append(_filters.FilterSQL);
            // The grouping repeats the same bucket expression, so every row carries a bucket start
            // time rather than a raw StartTime.
            union.Append(" GROUP BY ").Append(groupByTime);

            result.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            result.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(union.ToString(), _filters));
            result.Append(" ) AS FlowStats ");
            result.Append(" GROUP BY [DateTime] ");
            result.Append(" ORDER BY [DateTime] ");

            return result.ToString();
        }
        #region OrionNPMObject Members

        public string DeviceType()
        {
            return "Netflow Endpoint";
        }

        public string Key
        {
            get { return _netObjectKey; }
        }

        public string Name
        {
            get { return _hostname; }
        }

        public string ObjectType
        {
            get { return "Netflow Protocol"; }
        }

        public string ParseMacro(ref string Macro)
        {
            // The macro text is handed to the single-argument ParseMacro, and the by-ref argument
            // is not written back.
            string expandedMacro = (string)Macro.Clone();
            return ParseMacro(expandedMacro);
        }

        /// <summary>
        /// Looks up the hostname again for the stored address. The result is true only when a
        /// non-empty name comes back, and Name follows it because it returns _hostname.
        /// </summary>
        public bool Refresh()
        {
            _hostname = LookupFunctionsDAL.LookupHostname(_ipSort);
            return !string.IsNullOrEmpty(_hostname);
        }

        /// <summary>
        /// Endpoints provide no gauge, so this always reports false and leaves Gauge untouched.
        /// </summary>
        public bool SetupGauge(ref OrionNPMWeb.Gauge Gauge)
        {
            return false;
        }

        public string Title
        {
            // Builds a link back to this endpoint's view from the sort address and the flow
            // source's FilterID, showing the HTML-escaped hostname. The time-period and filter
            // HTML fragments are appended after it.
            get
            {
                StringBuilder title = new StringBuilder();
                title.Append("<a href=\"/NetPerfMon/View.asp?View=NetflowEndpoint&NetObject=NE:")
                    .Append(_ipSort).Append(";").Append(((INetflowFilter)_filters.NetflowSource).FilterID).Append("\">").Append(HtmlText(this.Name)).Append("</a>");
                title.Append(PeriodHTMLBuilder.BuildTimePeriodHTML(this));
                title.Append(FilterHTMLBuilder.BuildFilterClause(_filters));
                return title.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Each Execute method replaces the inherited Report with a new report built from the
        /// current filters; rows are then read through the inherited cursor methods.
        /// </summary>
        public void ExecuteTopApplicationsSQL(int count)
        {
            Report = new TopApplicationsReport(count, _filters);
        }

        public void ExecuteTopEndpointsSQL(int count)
        {
            // For endpoint reports the flag pairs used here are true/true for all endpoints,
            // false/true for transmitters and true/false for receivers.
            Report = new TopEndpointsReport(count, _filters, true, true);
        }

        public void ExecuteTopTransmittersSQL(int count)
        {
            Report = new TopEndpointsReport(count, _filters, false, true);
        }

        public void ExecuteTopReceiversSQL(int count)
        {
            Report = new TopEndpointsReport(count, _filters, true, false);
        }

        public void ExecuteTopSourceCountriesSQL(int count)
        {
            // Country reports use the same flag pairs: false/true for source countries and
            // true/false for destination countries.
            Report = new TopCountriesReport(count, _filters, false, true);
        }

        public void ExecuteTopDestCountriesSQL(int count)
        {
            Report = new TopCountriesReport(count, _filters, true, false);
        }

        public void ExecuteTopProtocolsSQL(int count)
        {
            Report = new TopProtocolsReport(count, _filters);
        }

        /// <summary>
        /// If the report cannot be built, the failure is only logged at debug level and nothing is
        /// written to the response.
        /// </summary>
        public void TopConversations(int count)
        {
            try
            {
                Report = new TopConversationsReport(count, _filters, _ipSort);
            }
            catch (Exception ex)
            {
                myLog.DebugFormat("Exception caught when creating new TopConversationsReport: \"{0}\".", ex.Message);
                return;
            }
            StringBuilder builder = new StringBuilder();

            double maxValue = 0;

            builder.AppendLine("<table border=\"0\" cellPadding=\"2\" cellSpacing=\"0\" width=\"100%\" >");
            builder.AppendLine("<tr>");
            builder.AppendLine("<td class=\"PropertyHeader\">&nbsp;</td>");
            builder.AppendLine("<td class=\"PropertyHeader\">Endpoint</td>");
            builder.AppendLine("<td class=\"PropertyHeader\">&nbsp;</td>");
            builder.AppendLine("<td class=\"PropertyHeader\" colspan=\"2\">Total Bytes in Conversation</td>");
            builder.AppendLine("<td class=\"PropertyHeader\" colspan=\"2\">Country</td>");
            builder.AppendLine("</tr>");

            // The first pass finds the largest TotalBytes so the bars in the second pass can be
            // scaled against it; MoveFirst rewinds the cursor between passes.
            while (!EOF())
            {
                maxValue = Math.Max(maxValue, Convert.ToDouble(GetRowProperty("TotalBytes")));
                MoveNext();
            }
            MoveFirst();
            while (!EOF())
            {
                // The bar width is a percentage of the largest row, and a zero result is raised to
                // 1 so the bar still shows. Example: a maximum of 2,000,000 bytes and a row of
                // 500,000 gives 25.
                long barWidth = (long)(Convert.ToDouble(GetRowProperty("TotalBytes")) / maxValue * 100);
                if (0 == barWidth)
                {
                    barWidth = 1;
                }

                // Takes the text after the first ';' in FilterID. If there is no ';', IndexOf
                // returns -1 and the whole FilterID is kept. Example: "abc;def" gives "def".
                string path = FilterID.Substring(FilterID.IndexOf(';') + 1);

                string endpointLink = string.Format("/NetPerfMon/View.asp?View=NetflowEndpoint&NetObject=NE:{0};{1}", GetRowProperty("IPSort"), path);
                // The conversation key pairs this endpoint's sort address with the row's address,
                // in that order.
                string conversationLink = string.Format("/NetPerfMon/View.asp?View=NetflowConversation&NetObject=NC:{0}-{1};{2}", _ipSort, GetRowProperty("IPSort"), path);
                string countryLink = string.Format("/NetPerfMon/View.asp?View=NetflowCountry&NetObject=NL1:{0};{1}", GetRowProperty("CountryCode"), path);

                string conversationAltText = string.Format("Conversation details between {0} and {1}", _ipSort, GetRowProperty("IPSort"));

                builder.AppendLine("<tr>");
                // Every cell links either to the row's endpoint, the conversation or the country
                // view. Text taken from the row is escaped with HtmlText where it appears as cell
                // text.
                builder.AppendFormat("<td class=\"Property\"><a href=\"{0}\">{1}</a></td>\n", endpointLink, MacroParser.ParseMacro("EndpointIcon", GetRowProperty("IPSort")));
                builder.AppendFormat("<td class=\"Property\"><a href=\"{0}\">{1}</a></td>\n", endpointLink, HtmlText(GetRowProperty("Hostname")));
                builder.AppendFormat("<td class=\"Property\" nowrap=\"1\"><a href=\"{0}\">", conversationLink)
                        .AppendFormat("<img src=\"/NetPerfMon/images/Button.Conversation.gif\" border=\"0\" alt=\"{0}\" />", conversationAltText)
                        .AppendLine("</a></td>");
                builder.AppendFormat("<td class=\"Property\" nowrap=\"1\"><a href=\"{0}\" >", conversationLink).Append(MacroParser.ParseMacro("TotalBytes", GetRowProperty("TotalBytes"))).AppendLine("</a></td>");
                builder.AppendFormat("<td class=\"Property\" nowrap=\"1\"><a href=\"{0}\" >", conversationLink)
                        .AppendFormat("<img src=\"/NetPerfMon/images/Bar.Green.gif\" height=\"10\" border=\"0\" width=\"{0}\" />", barWidth)
                        .AppendLine("</a></td>");
                builder.AppendFormat("<td class=\"Property\" nowrap=\"1\"><a href=\"{0}\" >", countryLink).Append(MacroParser.ParseMacro("CountryCode", GetRowProperty("CountryCode"), true)).AppendLine("</a></td>");
                builder.AppendFormat("<td class=\"Property\" nowrap=\"1\"><a href=\"{0}\" >{1}", countryLink, HtmlText(GetRowProperty("Country"))).AppendLine("</a></td>");
                builder.AppendLine("</tr>");

                MoveNext();
            }
            ((ASPTypeLibrary.IResponse)GetResponse()).Write(builder.ToString());
        }

        /// <summary>
        /// Returns null or empty input unchanged. The "&amp;" is replaced first so that the
        /// entities added by the later replacements are not escaped again. Example: a&lt;b becomes
        /// a&amp;lt;b.
        /// </summary>
        private static string HtmlText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }
    }
}
