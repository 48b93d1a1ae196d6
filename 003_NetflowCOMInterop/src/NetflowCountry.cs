/*
 * Presents one country's NetFlow traffic as a COM-visible object. It is keyed by a two-character
 * country code instead of a port. Setting NetObjectID parses the code from an "NL1:" key, looks up
 * the country name and builds the FilterCollection that the other members read. GetProperty and
 * the chart builders match DestCorrelation.CountryCode for received traffic and
 * SourceCorrelation.CountryCode for transmitted traffic, so the chart SQL always joins
 * FlowCorrelation. The Execute methods replace Report with a top-N report over the same filters,
 * so NetObjectID must be set before any other member is used.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using ValteMex.Netflow.Reporting;
using ValteMex.Logging;
using System.Text.RegularExpressions;

namespace NetflowCOMInterop
{
    [Guid("4A9B5146-1A67-4c9a-958A-D717EE126B64"),
    ProgId("NetflowCOMInterop.NetflowCountry"),
    ClassInterface(ClassInterfaceType.AutoDual)]
    public class NetflowCountry : NetflowObject, OrionNPMWeb._OrionNPMObject
    {
        /// <summary>
        /// Static, so one logger serves every instance; it records failed key parsing and unknown
        /// macro names.
        /// </summary>
        private static Log myLog = new Log();

        #region member var's
        /// <summary>
        /// The key exactly as assigned. Key, the NetObjectID getter and the FilterCollection
        /// construction all read this field.
        /// </summary>
        private string _netObjectKey;

        // help with identifying the country
        private string _countryCode;
        /// <summary>
        /// Result of LookupCountryName. It backs Name and the country macros, while the code above
        /// is placed into SQL predicates and the title link.
        /// </summary>
        private string _country;
        #endregion

        #region Properties
        public string NetObjectID
        {
            get
            {
                return _netObjectKey;
            }
            set
            {//Country Netobjectid is NL1:CC;GUID
                // StartsWith runs outside the try. A null key therefore throws
                // NullReferenceException without being logged, and any other prefix is logged at
                // debug level and rejected with ArgumentException.
                if (value.StartsWith("NL1:"))
                {
                    // Stored before parsing because the FilterCollection below is built from this
                    // field. If a later step throws, the new key stays assigned.
                    _netObjectKey = value;
                    try
                    {
                        // The brackets form a character class, so the pattern matches exactly two
                        // characters from A–Z, '-', '(', ')' and '|'. For "NL1:US;abc" the match
                        // is "NL1:US" and Substring(4) yields "US". A lowercase or missing code
                        // gives an empty match, and Substring(4) on it throws, which the catch
                        // logs and rethrows.
                        string regexCountryCode = @"^NL1:[(\-)|(A-Z)]{2}";
                        _countryCode = Regex.Match(value, regexCountryCode).Value.Substring(4);
                        _country = LookupFunctionsDAL.LookupCountryName(_countryCode);
                        // Removes only the leading "N", so "NL1:US;abc" gives the collection
                        // "L1:US;abc".
                        _filters = new FilterCollection(_netObjectKey.Substring(1));
                        // Must follow the line above because it is given _filters.NetflowSource.
                        // Its exceptions go through the same log-and-rethrow path.
                        CheckForAccountLimitations(_filters.NetflowSource);
                    }
                    catch (Exception ex)
                    {
                        myLog.Error(string.Format("Failed to construct a NetflowCountry with key \"{0}\": \"{1}\".", value, ex.Message), ex);
                        // A bare throw keeps the original stack trace.
                        throw;
                    }
                }
                else
                {
                    myLog.DebugFormat("Failed to construct a NetflowCountry with key \"{0}\".", value);
                    throw new ArgumentException("Cannot construct a NetflowCountry from a key that does not begin with \"NL1:\".");
                }

            }
        }

        /// <summary>
        /// The same string is used as the View parameter of the link that Title builds.
        /// </summary>
        public override string ViewType
        {
            get
            {
                return "NetflowCountry";
            }
        }

        /// <summary>
        /// Splits Property into a macro name and a method name, resolves the name, then formats the
        /// value through MacroParser.ParseMacro with Cooked and HTML.
        /// </summary>
        public override string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In, MarshalAs(UnmanagedType.VariantBool)] bool Cooked = true, [In, MarshalAs(UnmanagedType.VariantBool)] bool HTML = true)
        {
            string macroName = String.Empty;
            string methodName = String.Empty;
            string Value;

            MacroParser.SplitToNameAndMethod(Property, out macroName, out methodName);

            // Lookup order is row property, then common property, then the cases below. A null or
            // empty result falls through to the next step.
            Value = GetRowProperty(macroName);

            if (!String.IsNullOrEmpty(Value))
            {
                return MacroParser.ParseMacro(methodName, Value, Cooked, HTML);
            }

            Value = GetCommonProperty(macroName);

            if (!String.IsNullOrEmpty(Value))
            {
                return MacroParser.ParseMacro(methodName, Value, Cooked, HTML);
            }


            // Lowercasing makes the match case-insensitive. The code has one spelling and the name
            // has three.
            switch (macroName.ToLowerInvariant())
            {
                case "name":
                    // Returned without ParseMacro, so Cooked, HTML and any method name are ignored
                    // for this case.
                    return Name;
                case "countrycode":
                    return MacroParser.ParseMacro(methodName, _countryCode, Cooked, HTML);
                case "country":
                case "countryname":
                case "country name":
                    return MacroParser.ParseMacro(methodName, _country, Cooked, HTML);
                case "totaltrafficrxbytes":
                    // Received traffic means flows whose destination address correlates to this
                    // country; the clause goes to ScalarReports together with _filters. A flow
                    // between two addresses in the same country counts in both the received and
                    // the transmitted totals.
                    long bytesReceived = ScalarReports.GetTotalBytes(_filters, String.Format(" (DestCorrelation.CountryCode='{0}') ", _countryCode));
                    Value = bytesReceived.ToString();
                    break;
                case "totaltraffictxbytes":
                    // Transmitted traffic is matched on the source address's country instead.
                    long bytesSent = ScalarReports.GetTotalBytes(_filters, String.Format(" (SourceCorrelation.CountryCode='{0}') ", _countryCode));
                    Value = bytesSent.ToString();
                    break;
                case "totaltrafficrxpackets":
                    long packetsReceived = ScalarReports.GetTotalPackets(_filters, String.Format(" (DestCorrelation.CountryCode='{0}') ", _countryCode));
                    Value = packetsReceived.ToString();
                    break;
                case "totaltraffictxpackets":
                    long packetsSent = ScalarReports.GetTotalPackets(_filters, String.Format(" (SourceCorrelation.CountryCode='{0}') ", _countryCode));
                    Value = packetsSent.ToString();
                    break;
                case "lastreceivedtraffic":
                    DateTime dtLastRX = ScalarReports.GetLastTrafficTime(_filters, String.Format(" (DestCorrelation.CountryCode='{0}') ", _countryCode));
                    // DateTime.ToString uses the current culture, so the text depends on the
                    // server's culture settings.
                    Value = dtLastRX.ToString();
                    break;
                case "lasttransmittedtraffic":
                    DateTime dtLastTX = ScalarReports.GetLastTrafficTime(_filters, String.Format(" (SourceCorrelation.CountryCode='{0}') ", _countryCode));
                    Value = dtLastTX.ToString();
                    break;
                default:
                    // An unknown name yields an empty string instead of an exception.
                    myLog.DebugFormat("Could not find property \"{0}\"", macroName);
                    return string.Empty;
            }
            // The computed cases pass methodName here, as the earlier returns do.
            return MacroParser.ParseMacro(methodName, Value, Cooked, HTML);
        }

        //TOTAL BYTES
        protected override string GetTotalBytesChartSQL()
        {
            //create a chart sql query for total bytes (based off of the filter)

            StringBuilder sbSelectUnion = new StringBuilder();
            // Same union shape as the port charts, but filtered on correlated country codes. Both
            // joins are added without a condition because both WHERE clauses reference the
            // SourceCorrelation and DestCorrelation aliases.
            StringBuilder sbFinal = new StringBuilder();

            //query for just the data in this RX table (parts of the union)
            sbSelectUnion.Append(" SELECT StartTime AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ");
            // The table name takes the source's NodeID as its suffix, so each source has its own
            // detail table.
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            //correlation info needed

            sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            
            // With code "US" this produces "WHERE (DestCorrelation.CountryCode='US') AND" followed
            // by FilterSQL, which must be a non-empty predicate. Addresses with no FlowCorrelation
            // row get a NULL CountryCode through the outer join, so they never match.
            sbSelectUnion.Append(string.Format(" WHERE (DestCorrelation.CountryCode='{0}') AND ", _countryCode));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY StartTime ");

            sbSelectUnion.Append("\n UNION ALL \n"); //if you don't have "ALL" it will return only distinct rows removing duplicates


            //query for just the data in this TX table (parts of the union)
            sbSelectUnion.Append(" SELECT StartTime AS DateTime, NULL AS RecvBytes, SUM(TotalBytes) AS XmitBytes ");
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");

            //correlation info needed
            sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            
            // The transmitted branch matches the source address's country.
            sbSelectUnion.Append(string.Format(" WHERE (SourceCorrelation.CountryCode='{0}') AND ", _countryCode));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY StartTime ");

            // The union text first passes through TransformSimpleSQLForSummary with _filters. SUM
            // then ignores the NULL half of each branch, so (10:00, 500, NULL) and (10:00, NULL,
            // 300) merge into (10:00, 500, 300), ordered by time.
            sbFinal.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            //add rows to the final query
            sbFinal.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sbSelectUnion.ToString(), _filters));
            sbFinal.Append(" ) AS FlowStats ");
            sbFinal.Append(" GROUP BY [DateTime] ");
            sbFinal.Append(" ORDER BY [DateTime] ");

            return sbFinal.ToString();
        }

        //total packets
        protected override string GetTotalPacketsChartSQL()
        {
            //create a chart sql query for total packets (based off of the filter)

            StringBuilder sbSelectUnion = new StringBuilder();
            // Same shape as the bytes chart, summing TotalPackets instead of TotalBytes.
            StringBuilder sbFinal = new StringBuilder();

            //query for just the data in this RX table (parts of the union)
            sbSelectUnion.Append(" SELECT StartTime AS DateTime, SUM(TotalPackets) AS RecvPackets, NULL AS XmitPackets ");
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");

            //correlation info needed
            sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            
            sbSelectUnion.Append(string.Format(" WHERE (DestCorrelation.CountryCode='{0}') AND ", _countryCode));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY StartTime ");

            sbSelectUnion.Append("\n UNION ALL \n"); //if you don't have "ALL" it will return only distinct rows removing duplicates


            //query for just the data in this TX table (parts of the union)
            sbSelectUnion.Append(" SELECT StartTime AS DateTime, NULL AS RecvPackets, SUM(TotalPackets) AS XmitPackets ");
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");

            //correlation info needed
            sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            
            sbSelectUnion.Append(string.Format(" WHERE (SourceCorrelation.CountryCode='{0}') AND ", _countryCode));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY StartTime ");

            // A UNION takes its column names from its first SELECT, so these outer aliases refer
            // to the received branch's names.
            sbFinal.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");
            //add rows to the final query
            sbFinal.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sbSelectUnion.ToString(), _filters));
            sbFinal.Append(" ) AS FlowStats ");
            sbFinal.Append(" GROUP BY [DateTime] ");
            sbFinal.Append(" ORDER BY [DateTime] ");

            return sbFinal.ToString();
        }

        //UNIQUE VISITORS
        protected override string GetUniqueVisitorsChartSQL()
        {
            //create single query for viewing all the unique visitors in the time period

            string floorStatement = String.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(_filters.Period));

            // floorStatement rounds StartTime down to its sample interval. With 5 sample minutes,
            // 1440 / 5 = 288, so the float value is multiplied by 288, floored and divided by 288,
            // mapping 10:07 to 10:05. The same expression is used in SELECT and GROUP BY, so each
            // interval forms one group.
            StringBuilder sbSelectUnion = new StringBuilder();
            StringBuilder sbFinal = new StringBuilder();

            // Counts distinct source addresses per interval.
            sbSelectUnion.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(floorStatement).Append(" AS DateTime ");
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");

            //correlation info needed
            sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            
            // Unlike the byte and packet charts, this filters only on the source's country, so it
            // counts distinct senders whose address correlates to this country.
            sbSelectUnion.Append(string.Format(" WHERE (SourceCorrelation.CountryCode='{0}') AND ", _countryCode));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY ").Append(floorStatement);

            sbFinal.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            //add rows to the final query
            sbFinal.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sbSelectUnion.ToString(), _filters));
            sbFinal.Append(" ) AS FlowStats ");
            sbFinal.Append(" GROUP BY [DateTime] ");
            sbFinal.Append(" ORDER BY [DateTime] ");

            return sbFinal.ToString();
        }
        #endregion

        #region OrionObject members

        // Return the device type
        public string DeviceType()
        {
            // DeviceType and ObjectType return the same string here.
            return "Netflow Country";
        }

        // Return the netobject ID
        public string Key
        {
            get
            {
                return _netObjectKey;
            }
        }

        // Return the name of the object
        public string Name
        {
            get
            {
                // Null until NetObjectID has run the country lookup.
                return _country;
            }
        }

        // Return the type of object
        public string ObjectType
        {
            get
            {
                return "Netflow Country";
            }
        }

        // Macro Parser
        public string ParseMacro(ref string Macro)
        {
            // Only the local variable is passed to the one-argument ParseMacro overload, so the
            // caller's ref variable is never reassigned.
            String mac = (string)Macro.Clone();
            return ParseMacro(mac);
        }

        // Update the data-values in this object
        public bool Refresh()
        {
            // Nothing is cached because GetProperty queries on each call, so Refresh does no work
            // and reports success.
            return true;
        }

        // Gauges are not supported
        public bool SetupGauge(ref OrionNPMWeb.Gauge Gauge)
        {
            // Returns false and leaves the passed Gauge unchanged.
            return false;
        }

        // The html title string for this object
        public string Title
        {
            get
            {
                // Rebuilds the key from the country code and the source's FilterID for a link to
                // this view, then appends time-period and filter HTML. The cast throws
                // InvalidCastException if NetflowSource does not implement INetflowFilter.
                StringBuilder title = new StringBuilder();

                title.Append("<a href=\"/NetPerfMon/View.asp?View=NetflowCountry&NetObject=NL1:")
                    .Append(_countryCode)
                    .Append(";")
                    .Append(((INetflowFilter)_filters.NetflowSource).FilterID)
                    .Append("\">")
                    .Append(Name)
                    .Append("</a>");
                title.Append(PeriodHTMLBuilder.BuildTimePeriodHTML(this));
                title.Append(FilterHTMLBuilder.BuildFilterClause(_filters));

                return title.ToString();
            }
        }
        #endregion
        #region Data Helpers

        /// <summary>
        /// Each Execute method replaces the inherited Report with a new report built from count and
        /// the shared _filters.
        /// </summary>
        public void ExecuteTopApplicationsSQL(int count)
        {
            Report = new TopApplicationsReport(count, _filters);
        }
        public void ExecuteTopEndpointsSQL(int count)
        {
            Report = new TopEndpointsReport(count, _filters, true, true);
        }

        /// <summary>
        /// The endpoint variants differ only in their two flags: true/true for all endpoints,
        /// false/true here and true/false for receivers.
        /// </summary>
        public void ExecuteTopTransmittersSQL(int count)
        {
            Report = new TopEndpointsReport(count, _filters, false, true);
        }

        public void ExecuteTopReceiversSQL(int count)
        {
            Report = new TopEndpointsReport(count, _filters, true, false);
        }

        /// <summary>
        /// Source countries pass false/true and destination countries pass true/false, the same
        /// pairing as transmitters and receivers.
        /// </summary>
        public void ExecuteTopSourceCountriesSQL(int count)
        {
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
        #endregion
    }
}
