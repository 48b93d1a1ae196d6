/*
 * Exposes a network domain to COM clients as a Netflow object and answers property, title and
 * chart queries about the traffic to and from it. Setting NetObjectID from an "ND:" key is the
 * required first step: it stores the key, extracts the domain name and builds the filter
 * collection that the later queries use. Received traffic is matched on the destination
 * correlation's domain and transmitted traffic on the source correlation's, both in the scalar
 * totals of GetProperty and in the byte and packet chart SQL. The chart SQL unions the two
 * directions and lets an outer query merge them per time stamp. The Execute methods replace the
 * inherited Report with a top-N report over the same filters.
 */
namespace NetflowCOMInterop
{
    using System;
    using System.Runtime.InteropServices;
        
    using System.Text.RegularExpressions;
    using System.Text;
    using Net = ValteMex.Netflow.Reporting;
    using ValteMex.Logging;

    /// <summary>
    /// AutoDual exposes the public members to COM through a generated dual interface, and the fixed
    /// Guid and ProgId let COM clients create the class by class ID or by name.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("320AABDE-7845-46ba-9025-6B0E7D014F54")]
    [ProgId("NetflowCOMInterop.NetflowDomain")]
    public class NetflowDomain : NetflowObject, OrionNPMWeb._OrionNPMObject
    {
        /// <summary>
        /// Full key as set through NetObjectID, returned unchanged by Key and by the NetObjectID
        /// getter.
        /// </summary>
        private string _netObjectKey;
        /// <summary>
        /// Domain text extracted from the key. Name, the domain property lookups, the SQL
        /// predicates and the Title link all use it.
        /// </summary>
        private string _domain;
        private static Log myLog = new Log();
        
        public string NetObjectID
        {
            get { return _netObjectKey; }
            // The setter must run before any property, title, chart or report member, because
            // _domain and _filters are assigned only here. Keys not beginning with "ND:" are
            // logged and rejected with ArgumentException before anything is stored.
            set
            {
                if (value.StartsWith("ND:"))
                {
                    // The key is stored before parsing, so it remains set even when the parsing
                    // below throws.
                    _netObjectKey = value;
                    try
                    {
                        // After "ND:", the pattern matches one dotted name of word characters and
                        // hyphens containing at least one dot, optionally followed by further
                        // dotted names after commas (the commas are kept). Anything after that,
                        // such as ";5" in "ND:a.b;5", is left out, so _domain becomes "a.b". With
                        // no match, Value is empty, Substring(3) throws, and the catch logs and
                        // rethrows.
                        string pattern = @"^ND:[\w-]+(\.[\w-]+)+(,[\w-]+(\.[\w-]+)+)*";
                        _domain = Regex.Match(value, pattern).Value.Substring(3);
                        // The filter collection receives the key without its first character, for
                        // example "D:a.b;5". CheckForAccountLimitations then gets the
                        // NetflowSource that only exists once the collection is built.
                        _filters = new Net.FilterCollection(_netObjectKey.Substring(1));
                        CheckForAccountLimitations((_filters.NetflowSource));
                    }
                    catch (Exception ex)
                    {
                        myLog.Error(String.Format("Failed to construct a NetflowDomain with key \"{0}\": \"{1}\".", value, ex.Message), ex);
                        throw;
                    }
                }
                else
                {
                    myLog.DebugFormat("Failed to construct a NetflowDomain with key \"{0}\".", value);
                    throw new ArgumentException("Cannot construct a NetflowDomain from a key that does not begin with \"ND:\".");
                }
            }
        }

        /// <summary>
        /// Matches the View parameter used in the Title link.
        /// </summary>
        public override string ViewType
        {
            get
            {
                return "NetflowDomain";
            }
        }
        
        /// <summary>
        /// Resolves a property in three stages: row fields, then common Netflow fields, then the
        /// domain-specific names below. The first non-empty value wins and is formatted by
        /// ParseMacro under the method key from SplitToNameAndMethod. Cooked and HTML default to
        /// true for callers that omit them.
        /// </summary>
        public override string GetProperty(
            [In][MarshalAs(UnmanagedType.BStr)] string Property,
            [In][MarshalAs(UnmanagedType.VariantBool)] bool Cooked = true,
            [In][MarshalAs(UnmanagedType.VariantBool)] bool HTML = true)
        {
            // split Property into name and method
            string propName = string.Empty;
            string propMethod = string.Empty;
            MacroParser.SplitToNameAndMethod(Property, out propName, out propMethod);
            

            // try from $NetflowDomain fields
            string propValue = GetRowProperty(propName);
            // Empty text counts as not found, so a field whose value is an empty string falls
            // through to the next source.
            if (!string.IsNullOrEmpty(propValue))
            {
                return MacroParser.ParseMacro(propMethod, propValue, Cooked, HTML);
            }

            // try from NetflowCommon
            propValue = GetCommonProperty(propName);
            if (!string.IsNullOrEmpty(propValue))
            {
                return MacroParser.ParseMacro(propMethod, propValue, Cooked, HTML);
            }

            // properties specific to NetflowDomain
            switch (propName.ToLowerInvariant())
            {
                case "name":
                    // Name is returned raw without passing through ParseMacro, so Cooked has no
                    // effect on it.
                    return this.Name;
                case "domain":
                case "domainname":
                case "domain name":
                    return MacroParser.ParseMacro(propMethod, _domain, Cooked, HTML);
                case "totaltrafficrxbytes":
                    // Each scalar total queries the current filters plus one extra predicate, with
                    // the domain text placed inside single quotes. Received traffic matches the
                    // destination correlation's domain and transmitted traffic matches the source
                    // correlation's.
                    long rxbytes = Net.ScalarReports.GetTotalBytes(_filters,
                        string.Format(" (DestCorrelation.Domain='{0}') ", _domain));
                    propValue = rxbytes.ToString();
                    // Formatting is keyed on propMethod, as in the cases above.
                    return MacroParser.ParseMacro(propMethod, propValue, Cooked, HTML);
                case "totaltraffictxbytes":
                    long txbytes = Net.ScalarReports.GetTotalBytes(_filters,
                        string.Format(" (SourceCorrelation.Domain='{0}') ", _domain));
                    propValue = txbytes.ToString();
                    return MacroParser.ParseMacro(propMethod, propValue, Cooked, HTML);
                case "totaltrafficrxpackets":
                    long rxpkts = Net.ScalarReports.GetTotalPackets(_filters,
                        string.Format(" (DestCorrelation.Domain='{0}') ", _domain));
                    propValue = rxpkts.ToString();
                    return MacroParser.ParseMacro(propMethod, propValue, Cooked, HTML);
                case "totaltraffictxpackets":
                    long txpkts = Net.ScalarReports.GetTotalPackets(_filters,
                        string.Format(" (SourceCorrelation.Domain='{0}') ", _domain));
                    propValue = txpkts.ToString();
                    return MacroParser.ParseMacro(propMethod, propValue, Cooked, HTML);
                case "lastreceivedtraffic":
                    DateTime lastRXTime = Net.ScalarReports.GetLastTrafficTime(_filters,
                        string.Format(" (DestCorrelation.Domain='{0}') ", _domain));
                    // DateTime.ToString uses the current culture, so this text depends on the
                    // server's regional settings.
                    propValue = lastRXTime.ToString();
                    return MacroParser.ParseMacro(propMethod, propValue, Cooked, HTML);
                case "lasttransmittedtraffic":
                    DateTime lastTXTime = Net.ScalarReports.GetLastTrafficTime(_filters,
                        string.Format(" (SourceCorrelation.Domain='{0}') ", _domain));
                    propValue = lastTXTime.ToString();
                    return MacroParser.ParseMacro(propMethod, propValue, Cooked, HTML);
                default:
                    // Unknown names are logged at debug level and return an empty string rather
                    // than throwing; FindAndParseMacros treats that empty result by leaving the
                    // placeholder in place.
                    myLog.DebugFormat("Could not find property \"{0}\"", propName);
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds per-time received and transmitted byte totals for the domain from the node's
        /// NetflowDetail_&lt;NodeID&gt; table. Two inner aggregates, received rows filtered on
        /// destination domain and transmitted rows on source domain, each carry NULL in the other
        /// column, and UNION ALL keeps both. The outer GROUP BY then sums per DateTime, so a time
        /// stamp with traffic in both directions yields one row with both columns filled, since SUM
        /// skips NULLs.
        /// </summary>
        protected override string GetTotalBytesChartSQL()
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder builder = new StringBuilder();
            sb.Append(" SELECT StartTime AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ");
            sb.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            // FlowCorrelation is joined twice, once per endpoint, under the aliases the WHERE
            // predicates refer to. LEFT OUTER keeps flows without a correlation row until the
            // domain predicate removes them.
            sb.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                      " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            // The WHERE clause ends with AND, so _filters.FilterSQL must supply a complete
            // condition.
            sb.Append(string.Format(" WHERE (DestCorrelation.Domain='{0}') AND ", _domain));
            sb.Append(_filters.FilterSQL);
            sb.Append(" GROUP BY StartTime ");
            sb.Append("\n UNION ALL \n");
            sb.Append(" SELECT StartTime AS DateTime, NULL AS RecvBytes, SUM(TotalBytes) AS XmitBytes ");
            sb.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            sb.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                      " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            sb.Append(string.Format(" WHERE (SourceCorrelation.Domain='{0}') AND ", _domain));
            sb.Append(_filters.FilterSQL);
            sb.Append(" GROUP BY StartTime ");

            builder.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            // The inner union goes through TimePeriodSettingsHelper together with the filters
            // before it is wrapped, so the outer aggregation runs over whatever SQL that helper
            // returns.
            builder.Append(Net.TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sb.ToString(), _filters));
            builder.Append(" ) AS FlowStats ");
            builder.Append(" GROUP BY [DateTime] ");
            builder.Append(" ORDER BY [DateTime] ");

            return builder.ToString();
        }

        /// <summary>
        /// Same structure as the byte chart, summing TotalPackets into RecvPackets and XmitPackets
        /// columns.
        /// </summary>
        protected override string GetTotalPacketsChartSQL()
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder builder = new StringBuilder();
            sb.Append(" SELECT StartTime AS DateTime, SUM(TotalPackets) AS RecvPackets, NULL AS XmitPackets ");
            sb.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            sb.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                      " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            sb.Append(string.Format(" WHERE (DestCorrelation.Domain='{0}') AND ", _domain));
            sb.Append(_filters.FilterSQL);
            sb.Append(" GROUP BY StartTime ");
            sb.Append("\n UNION ALL \n");
            sb.Append(" SELECT StartTime AS DateTime, NULL AS RecvPackets, SUM(TotalPackets) AS XmitPackets ");
            sb.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            sb.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                      " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            sb.Append(string.Format(" WHERE (SourceCorrelation.Domain='{0}') AND ", _domain));
            sb.Append(_filters.FilterSQL);
            sb.Append(" GROUP BY StartTime ");

            builder.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");
            builder.Append(Net.TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sb.ToString(), _filters));
            builder.Append(" ) AS FlowStats ");
            builder.Append(" GROUP BY [DateTime] ");
            builder.Append(" ORDER BY [DateTime] ");

            return builder.ToString();
        }

        protected override string GetUniqueVisitorsChartSQL()
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder builder = new StringBuilder();
            // Buckets StartTime into N-minute slots, where N comes from
            // OrionWebHelper.GetSampleMinutes for the filter period. Casting the datetime to float
            // counts days, multiplying by 1440/N gives slots, FLOOR drops the partial slot and
            // dividing back yields a datetime again. With N=5, 1440/5 is 288, so 10:07 becomes
            // 121.4 slots into the day, floors to 121 and maps back to 10:05.
            string sampleMinutes = String.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(_filters.Period));

            // Visitors are distinct source addresses per bucket, counted only on flows whose
            // source correlation matches the domain. The same bucket expression is repeated in
            // GROUP BY because the selected expression must be grouped.
            sb.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(sampleMinutes).Append(" AS DateTime ");
            sb.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            sb.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                      " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            sb.Append(string.Format(" WHERE (SourceCorrelation.Domain='{0}') AND ", _domain));
            sb.Append(_filters.FilterSQL);
            sb.Append(" GROUP BY ").Append(sampleMinutes);

            // The outer query adds up the visitor counts for each DateTime from the transformed
            // inner query and orders the rows by time.
            builder.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            builder.Append(Net.TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sb.ToString(), _filters));
            builder.Append(" ) AS FlowStats ");
            builder.Append(" GROUP BY [DateTime] ");
            builder.Append(" ORDER BY [DateTime] ");

            return builder.ToString();
        }

        #region OrionNPMWeb._OrionNPMObject Members

        /// <summary>
        /// DeviceType and ObjectType both return the same fixed label.
        /// </summary>
        public string DeviceType()
        {
            return "Netflow Domain";
        }

        public string Key
        {
            get { return _netObjectKey; }
        }

        /// <summary>
        /// The extracted domain, so this is null until NetObjectID has parsed a key successfully.
        /// </summary>
        public string Name
        {
            get
            {
                return _domain;
            }
        }

        public string ObjectType
        {
            get { return "Netflow Domain"; }
        }

        public string ParseMacro(ref string Macro)
        {
            // We don't want to change the original string, so work from a copy instead
            string tempMacro = (string)Macro.Clone();
            
            return ParseMacro(tempMacro);
        }

        /// <summary>
        /// Reports success without reloading anything.
        /// </summary>
        public bool Refresh()
        {
            // Probably not necessary, since "the data is always current."
            return true;
        }

        public bool SetupGauge(ref OrionNPMWeb.Gauge Gauge)
        {
            // no custom gauges
            return false;
        }

        /// <summary>
        /// Builds an HTML heading: a link to the NetflowDomain view, with the key rebuilt as
        /// "ND:&lt;domain&gt;;&lt;FilterID&gt;" and the domain as the link text, followed by the
        /// time-period and filter descriptions from the HTML builders.
        /// </summary>
        public string Title
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<a href=\"/NetPerfMon/View.asp?View=NetflowDomain&NetObject=ND:").Append(_domain).
                    Append(";").Append(_filters.NetflowSource.FilterID).Append("\">").Append(Name).Append("</a>");
                sb.Append(PeriodHTMLBuilder.BuildTimePeriodHTML(this));
                sb.Append(FilterHTMLBuilder.BuildFilterClause(_filters));
                return sb.ToString();
            }
        }

        #endregion

        #region IsqlCharting Extended Members

        /// <summary>
        /// Each Execute method replaces the inherited Report with a new top-N report built from
        /// count and the current filters. The two booleans choose direction: inbound only for
        /// receivers and destination countries, outbound only for transmitters and source
        /// countries, and both for endpoints.
        /// </summary>
        public void ExecuteTopApplicationsSQL(int count)
        {
            Report = new Net.TopApplicationsReport(count, _filters);
        }

        public void ExecuteTopEndpointsSQL(int count)
        {
            Report = new Net.TopEndpointsReport(count, _filters, true /*ShowInbound*/, true /*ShowOutbound*/);
        }

        public void ExecuteTopTransmittersSQL(int count)
        {
            Report = new Net.TopEndpointsReport(count, _filters, false /*ShowInbound*/, true /*ShowOutbound*/);
        }

        public void ExecuteTopReceiversSQL(int count)
        {
            Report = new Net.TopEndpointsReport(count, _filters, true /*ShowInbound*/, false /*ShowOutbound*/);
        }

        public void ExecuteTopSourceCountriesSQL(int count)
        {
            Report = new Net.TopCountriesReport(count, _filters, false /*ShowInbound*/, true /*ShowOutbound*/);
        }

        public void ExecuteTopDestCountriesSQL(int count)
        {
            Report = new Net.TopCountriesReport(count, _filters, true /*ShowInbound*/, false /*ShowOutbound*/);
        }

        public void ExecuteTopProtocolsSQL(int count)
        {
            Report = new Net.TopProtocolsReport(count, _filters);
        }

        #endregion
    }
}
