/*
 * Presents one application port's NetFlow traffic as a COM-visible object. Setting NetObjectID is
 * the initialisation step: it parses the port from an "NA:" key, looks up the application's short
 * and long names, and builds the FilterCollection in _filters that every other member reads.
 * GetProperty answers macro requests by trying row and common properties first, then its own
 * cases, which run per-port byte, packet and last-traffic queries. The chart builders return SQL
 * that splits traffic into received (destination port) and transmitted (source port) series. The
 * Execute methods replace Report with a top-N report over the same filters, so NetObjectID must be
 * set before any of them.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using ValteMex.Netflow.Reporting;
using ValteMex.Logging;
using System.Text.RegularExpressions;

namespace NetflowCOMInterop
{
    [ProgId("NetflowCOMInterop.NetflowApplication"),
    ClassInterface(ClassInterfaceType.AutoDual),
    Guid("7123922B-1086-455e-A607-79F2F49FDCC6")]
    public class NetflowApplication : NetflowObject, OrionNPMWeb._OrionNPMObject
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
        /// <summary>
        /// Port parsed from the key, and 0 until NetObjectID is set. Every traffic query matches it
        /// against DestPort for received traffic or SourcePort for transmitted traffic.
        /// </summary>
        private int _port;
        /// <summary>
        /// Result of the lookup called with true; the "application" macro returns it.
        /// </summary>
        private string _shortName;
        /// <summary>
        /// Result of the lookup called with false; Name exposes it, so titles and the "name" macro
        /// show this form.
        /// </summary>
        private string _longName;
        #endregion

        #region Properties
        public string NetObjectID
        {
            get
            {
                return _netObjectKey;
            }
            // Failures inside the try are logged with the key and rethrown, so the caller still
            // receives the original exception.
            set
            {//Application Netobjectid is NA:Port;GUID
                // StartsWith runs before the try. A null key therefore throws
                // NullReferenceException without being logged, and a key with another prefix is
                // logged at debug level and rejected with ArgumentException.
                if (value.StartsWith("NA:"))
                {
                    // Stored before parsing because the FilterCollection below is built from this
                    // field. If a later step throws, the new key stays assigned.
                    _netObjectKey = value;
                    try
                    {
                        // The pattern matches the prefix plus the leading digits, and Substring(3)
                        // drops "NA:". For "NA:80;abc" the match is "NA:80", giving port 80. With
                        // no digits after the prefix the match is empty and Substring(3) throws.
                        // Digits beyond the Int32 range make Convert.ToInt32 throw
                        // OverflowException. Both exceptions reach the catch below.
                        string regexPortNumber = @"^NA:\d+";
                        _port = Convert.ToInt32(Regex.Match(value, regexPortNumber).Value.Substring(3));
                        // The same lookup is called twice with the same port; only the bool
                        // differs between this line and the next.
                        _shortName = LookupFunctionsDAL.LookupApplicationName(_port, true);
                        _longName = LookupFunctionsDAL.LookupApplicationName(_port, false);
                        // Substring(1) removes only the leading "N", so "NA:80;abc" gives the
                        // collection "A:80;abc".
                        _filters = new FilterCollection(_netObjectKey.Substring(1));
                        // Must follow the line above because it is given _filters.NetflowSource.
                        // Any exception it throws goes through the same log-and-rethrow path.
                        CheckForAccountLimitations(_filters.NetflowSource);
                    }
                    catch (Exception ex)
                    {
                        myLog.Error(string.Format("Failed to construct a NetflowApplication with key \"{0}\": \"{1}\".", value, ex.Message), ex);
                        // A bare throw keeps the original stack trace.
                        throw;
                    }
                }
                else
                {
                    myLog.DebugFormat("Failed to construct a NetflowApplication with key \"{0}\".", value);
                    throw new ArgumentException("Cannot construct a NetflowApplication from a key that does not begin with \"NA:\".");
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
                return "NetflowApplication";
            }
        }

        /// <summary>
        /// Splits Property into a macro name and a method name, resolves the name to a value, then
        /// formats the value through MacroParser.ParseMacro using Cooked and HTML.
        /// </summary>
        public override string GetProperty([In, MarshalAs(UnmanagedType.BStr)] string Property, [In, MarshalAs(UnmanagedType.VariantBool)] bool Cooked = true, [In, MarshalAs(UnmanagedType.VariantBool)] bool HTML = true)
        {
            string macroName = String.Empty;
            string methodName = String.Empty;
            string Value;

            MacroParser.SplitToNameAndMethod(Property, out macroName, out methodName);

            // Lookup order is row property, then common property, then the cases below. A null or
            // empty result falls through, so a name that the base resolves to empty can still be
            // answered here.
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


            // Lowercasing makes the match case-insensitive. Four spellings map to the port.
            switch (macroName.ToLowerInvariant())
            {
                case "name":
                    // Returned without ParseMacro, so Cooked, HTML and any method name have no
                    // effect on this case.
                    return Name;
                case "port":
                case "portnumber":
                case "port number":
                case "application port":
                    // Passes the int port itself to ParseMacro rather than a string.
                    return MacroParser.ParseMacro(methodName, _port, Cooked, HTML);
                case "application":
                    return MacroParser.ParseMacro(methodName, _shortName, Cooked, HTML);
                case "totaltrafficrxbytes":
                    // Received traffic means flows whose destination port is this port; the clause
                    // is passed to ScalarReports together with _filters. A flow whose source and
                    // destination ports both equal _port counts in both the received and the
                    // transmitted totals.
                    long bytesReceived = ScalarReports.GetTotalBytes(_filters, String.Format(" (DestPort={0}) ", _port));
                    Value = bytesReceived.ToString();
                    break;
                case "totaltraffictxbytes":
                    // Transmitted traffic is matched on the source port instead.
                    long bytesSent = ScalarReports.GetTotalBytes(_filters, String.Format(" (SourcePort={0}) ", _port));
                    Value = bytesSent.ToString();
                    break;
                case "totaltrafficrxpackets":
                    long packetsReceived = ScalarReports.GetTotalPackets(_filters, String.Format(" (DestPort={0}) ", _port));
                    Value = packetsReceived.ToString();
                    break;
                case "totaltraffictxpackets":
                    long packetsSent = ScalarReports.GetTotalPackets(_filters, String.Format(" (SourcePort={0}) ", _port));
                    Value = packetsSent.ToString();
                    break;
                case "lastreceivedtraffic":
                    DateTime dtLastRX = ScalarReports.GetLastTrafficTime(_filters, String.Format(" (DestPort={0}) ", _port));
                    // DateTime.ToString uses the current culture, so the text depends on the
                    // server's culture settings.
                    Value = dtLastRX.ToString();
                    break;
                case "lasttransmittedtraffic":
                    DateTime dtLastTX = ScalarReports.GetLastTrafficTime(_filters, String.Format(" (SourcePort={0}) ", _port));
                    Value = dtLastTX.ToString();
                    break;
                default:
                    // An unknown name yields an empty string instead of an exception.
                    myLog.DebugFormat("Could not find property \"{0}\"", macroName);
                    return string.Empty;
            }
            // Reached only by the computed cases, which set Value and break.
            return MacroParser.ParseMacro(methodName, Value, Cooked, HTML);
        }

        //TOTAL BYTES
        protected override string GetTotalBytesChartSQL()
        {
            //create a chart sql query for total bytes (based off of the filter)

            StringBuilder sbSelectUnion = new StringBuilder();
            // Builds two grouped SELECTs joined by UNION ALL. Received rows carry RecvBytes with a
            // NULL XmitBytes, and transmitted rows carry the reverse.
            StringBuilder sbFinal = new StringBuilder();

            //query for just the data in this RX table (parts of the union)
            sbSelectUnion.Append(" SELECT StartTime AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ");
            // The table name takes the source's NodeID as its suffix, so each source is queried in
            // its own detail table.
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            // The correlation joins are added only when the filters ask for them, because the port
            // condition itself uses no correlation columns.
            if (_filters.RequiresCorrelationJoin)
            {
                sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            // The trailing AND requires FilterSQL to be a non-empty predicate; otherwise the
            // statement would read "AND GROUP BY".
            sbSelectUnion.Append(string.Format(" WHERE (DestPort={0}) AND ", _port));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY StartTime ");

            sbSelectUnion.Append("\n UNION ALL \n"); //if you don't have "ALL" it will return only distinct rows removing duplicates


            //query for just the data in this TX table (parts of the union)
            sbSelectUnion.Append(" SELECT StartTime AS DateTime, NULL AS RecvBytes, SUM(TotalBytes) AS XmitBytes ");
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            sbSelectUnion.Append(string.Format(" WHERE (SourcePort={0}) AND ", _port));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY StartTime ");

            // The union text first passes through TransformSimpleSQLForSummary with _filters, then
            // this outer query merges the branches. SUM ignores NULL, so the rows (10:00, 500,
            // NULL) and (10:00, NULL, 300) become (10:00, 500, 300). Ordering by DateTime gives
            // the chart its time axis.
            sbFinal.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            //add rows to the final query
            sbFinal.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sbSelectUnion.ToString(), _filters));
            sbFinal.Append(" ) AS FlowStats ");
            sbFinal.Append(" GROUP BY [DateTime] ");
            sbFinal.Append(" ORDER BY [DateTime] ");

            return sbFinal.ToString();
        }

        //TOTAL PACKETS
        protected override string GetTotalPacketsChartSQL()
        {
            //create a chart sql query for total packets (based off of the filter)

            StringBuilder sbSelectUnion = new StringBuilder();
            // Same shape as the bytes chart, summing TotalPackets instead of TotalBytes.
            StringBuilder sbFinal = new StringBuilder();

            //query for just the data in this RX table (parts of the union)
            sbSelectUnion.Append(" SELECT StartTime AS DateTime, SUM(TotalPackets) AS RecvPackets, NULL AS XmitPackets ");
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            sbSelectUnion.Append(string.Format(" WHERE (DestPort={0}) AND ", _port));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY StartTime ");

            sbSelectUnion.Append("\n UNION ALL \n"); //if you don't have "ALL" it will return only distinct rows removing duplicates


            //query for just the data in this TX table (parts of the union)
            sbSelectUnion.Append(" SELECT StartTime AS DateTime, NULL AS RecvBytes, SUM(TotalPackets) AS XmitPackets ");
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            sbSelectUnion.Append(string.Format(" WHERE (SourcePort={0}) AND ", _port));
            sbSelectUnion.Append(_filters.FilterSQL);
            sbSelectUnion.Append(" GROUP BY StartTime ");

            // A UNION takes its column names from its first SELECT. The outer query can therefore
            // read RecvPackets and XmitPackets even though the second branch aliases its NULL
            // column as RecvBytes.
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

            // floorStatement rounds StartTime down to the start of its sample interval. With 15
            // sample minutes, 1440 / 15 = 96, so the float value of StartTime is multiplied by 96,
            // floored and divided by 96, which maps 10:07 to 10:00. The same expression appears in
            // SELECT and GROUP BY, so each interval forms one group.
            StringBuilder sbSelectUnion = new StringBuilder();
            StringBuilder sbFinal = new StringBuilder();

            // Counts distinct source addresses per interval, only over flows sent to this port.
            // Because there is just one direction, no union is needed.
            sbSelectUnion.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(floorStatement).Append(" AS DateTime ");
            sbSelectUnion.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                sbSelectUnion.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            sbSelectUnion.Append(string.Format(" WHERE (DestPort={0}) AND ", _port));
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
            // A fixed label. ObjectType returns a different string for the same object.
            return "Netflow Application";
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
                // Null until NetObjectID has run the name lookups.
                return _longName;
            }
        }

        // Return the type of object
        public string ObjectType
        {
            get
            {
                return "Netflow Protocol";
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
            // Nothing is cached: GetProperty queries the values on each call. Refresh therefore
            // does no work and reports success.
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
                // Links back to this object's view, rebuilding the key from the port and the
                // source's FilterID, then appends time-period and filter HTML. The cast throws
                // InvalidCastException if NetflowSource does not implement INetflowFilter.
                StringBuilder title = new StringBuilder();

                title.Append("<a href=\"/NetPerfMon/View.asp?View=NetflowApplication&NetObject=NA:").Append(_port)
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

        public void ExecuteTopSourceCountriesSQL(int count)
        {
            // Source countries pass false/true and destination countries pass true/false, the same
            // pairing as transmitters and receivers.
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
