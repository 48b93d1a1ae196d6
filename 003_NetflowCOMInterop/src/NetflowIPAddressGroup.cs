/*
 * Exposes one IP address group to COM callers as a NetObject. Assigning a key that begins "NG:"
 * parses the group ID, loads the group's name and address range through LookupFunctionsDAL, and
 * builds a FilterCollection from the key. GetProperty answers by trying row properties, then
 * common properties, then group-specific names, some of which query ScalarReports with a
 * correlation clause on the group ID. The chart SQL overrides combine per-time received and
 * transmitted totals from the source node's detail table, and the Execute methods put new reports
 * over the same filters into Report. Most members read fields that only NetObjectID fills, so it
 * must be set first.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using ValteMex.Netflow.Reporting;
using ValteMex.Logging;
using OrionNPMWeb;
using System.Runtime.InteropServices;

namespace NetflowCOMInterop
{
    /// <summary>
    /// Guid and ProgId identify the class to COM clients, and AutoDual exposes a dual class
    /// interface, so members can be called early-bound or through IDispatch.
    /// </summary>
    [Guid("A708F614-4357-4667-9934-CD66F71FD1DF")]
    [ProgId("NetflowCOMInterop.NetflowIPAddressGroup")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NetflowIPAddressGroup : NetflowObject, _OrionNPMObject
    {
        /// <summary>
        /// One logger shared by all instances, used for key-parsing errors and for debug messages
        /// about unknown properties.
        /// </summary>
        static Log myLog = new Log();

        // IPAddressGroup key is "NG:{groupID}" refer to ValteMex Orion WebHelpers so that the object can
        // be referenced in a URL.
        private string _netObjectKey = null;

        /// <summary>
        /// Parsed from the key and inserted into every correlation clause and chart query that this
        /// class builds.
        /// </summary>
        private long _groupID;
        /// <summary>
        /// These three stay null until NetObjectID is set, and then hold whatever the DAL lookups
        /// returned.
        /// </summary>
        private string _groupName = null;
        private string _ipRangeStart = null;
        private string _ipRangeEnd = null;

        #region NetflowObject Members

        public string NetObjectID
        {
            get { return _netObjectKey; }
            set
            {
                // A key without the "NG:" prefix is logged at debug level and rejected.
                // _netObjectKey is assigned before parsing, so if a later step throws, Key already
                // reports the new value while other fields may still hold earlier ones.
                if ( value.StartsWith("NG:") )
                {
                    _netObjectKey = value;
                    try
                    {
                        // The pattern takes "NG:" plus the leading run of digits, and Substring(3)
                        // drops the prefix, so "NG:42;7" yields 42. With no digits, Match.Value is
                        // empty, Substring(3) throws, and the catch logs and rethrows; too many
                        // digits make Convert.ToInt64 overflow.
                        string pattern = @"^NG:\d+";
                        _groupID = Convert.ToInt64( Regex.Match( value, pattern).Value.Substring(3) );

                        _groupName = LookupFunctionsDAL.LookupIPAddressGroupName( _groupID );
                        _ipRangeStart = LookupFunctionsDAL.LookupIPAddressRangeStart( _groupID );
                        _ipRangeEnd = LookupFunctionsDAL.LookupIPAddressRangeEnd( _groupID );

                        // Drops only the first character of the key, so "NG:42;7" reaches
                        // FilterCollection as "G:42;7".
                        _filters = new FilterCollection(_netObjectKey.Substring(1));
                        // Runs after _filters exists because it needs the filter's NetflowSource,
                        // and any exception it raises goes through the same catch.
                        CheckForAccountLimitations(_filters.NetflowSource);
                    }
                    catch ( Exception ex)
                    {
                        // A bare throw keeps the original exception type and stack trace for the
                        // COM caller after logging.
                        myLog.Error(string.Format("Failed to construct a NetflowIPAddressGroup with key \"{0}\": \"{1}\".", value, ex.Message), ex);
                        throw;
                    }
                }
                else
                {
                    myLog.DebugFormat("Failed to construct a NetflowIPAddressGroup with key \"{0}\".", value);
                    throw new ArgumentException("Cannot construct a NetflowIPAddressGroup from a key that does not begin with \"NG:\".");
                }
            }
        }

        public override string ViewType
        {
            get {
                return "NetflowIPAddressGroup";
            }
        }

        /// <summary>
        /// Property may carry a method suffix, which SplitToNameAndMethod moves into strMacro. The
        /// first non-empty result wins, so a row or common property with the same name shadows the
        /// group-specific cases below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        public override string GetProperty(
            [MarshalAs(UnmanagedType.BStr), In]string Property,
            [MarshalAs(UnmanagedType.VariantBool), In]bool Cooked = true,
            [MarshalAs(UnmanagedType.VariantBool), In]bool HTML = true)
        {
            string propertyName = String.Empty;
            string strMacro = String.Empty;
            MacroParser.SplitToNameAndMethod(Property, out propertyName, out strMacro);

            string propertyValue = GetRowProperty( propertyName );
            if( !String.IsNullOrEmpty( propertyValue ) )
            {
                return MacroParser.ParseMacro(strMacro, propertyValue, Cooked, HTML);
            }

            propertyValue = GetCommonProperty( propertyName );
            if( !String.IsNullOrEmpty( propertyValue ) )
            {
                return MacroParser.ParseMacro(strMacro, propertyValue, Cooked, HTML);
            }

            // Lower-casing makes these names case-insensitive.
            switch( propertyName.ToLowerInvariant() )
            {
                case "name": 
                case "ipaddressgroupname":
                    // Name, iprangestart and iprangeend return raw values without ParseMacro, so
                    // any method suffix is ignored for them, while groupid goes through
                    // ParseMacro.
                    return Name;
                case "groupid":
                case "ipaddressgroupid":
                    return MacroParser.ParseMacro(strMacro, _groupID, Cooked, HTML);
                case "iprangestart":
                    return _ipRangeStart;
                case "iprangeend":
                    return _ipRangeEnd;
                case "totaltrafficrxbytes":
                    {
                        // Received traffic means flows whose destination address correlates to
                        // this group. The transmitted cases use the source correlation instead.
                        long bytes = ScalarReports.GetTotalBytes(_filters, string.Format(" (DestCorrelation.IPAddressGroupID='{0}') ", _groupID ));
                        propertyValue = bytes.ToString();
                        // These traffic cases pass strMacro, so a method suffix on the requested
                        // property is applied here too.
                        return MacroParser.ParseMacro(strMacro, propertyValue, Cooked, HTML);
                    }
                case "totaltraffictxbytes":
                    {
                        long bytes = ScalarReports.GetTotalBytes(_filters, string.Format(" (SourceCorrelation.IPAddressGroupID='{0}') ", _groupID ));
                        propertyValue = bytes.ToString();
                        return MacroParser.ParseMacro(strMacro, propertyValue, Cooked, HTML);
                    }
                case "totaltrafficrxpackets":
                    {
                        long packets = ScalarReports.GetTotalPackets(_filters, string.Format(" (DestCorrelation.IPAddressGroupID='{0}') ", _groupID ));
                        propertyValue = packets.ToString();
                        return MacroParser.ParseMacro(strMacro, propertyValue, Cooked, HTML);
                    }
                case "totaltraffictxpackets":
                    {
                        long packets = ScalarReports.GetTotalPackets(_filters, string.Format(" (SourceCorrelation.IPAddressGroupID='{0}') ", _groupID ));
                        propertyValue = packets.ToString();
                        return MacroParser.ParseMacro(strMacro, propertyValue, Cooked, HTML);
                    }
                case "lastreceivedtraffic":
                    {
                        // DateTime.ToString uses the current culture's format before the macro is
                        // applied.
                        DateTime lastTime = ScalarReports.GetLastTrafficTime(_filters, string.Format(" (DestCorrelation.IPAddressGroupID='{0}') ", _groupID ));
                        propertyValue = lastTime.ToString();
                        return MacroParser.ParseMacro(strMacro, propertyValue, Cooked, HTML);
                    }
                case "lasttransmittedtraffic":
                    {
                        DateTime lastTime = ScalarReports.GetLastTrafficTime(_filters, string.Format(" (SourceCorrelation.IPAddressGroupID='{0}') ", _groupID ));
                        propertyValue = lastTime.ToString();
                        return MacroParser.ParseMacro(strMacro, propertyValue, Cooked, HTML);
                    }
                // Unknown names return an empty string instead of throwing.
                default:
                    myLog.DebugFormat("Could not find property \"{0}\"", propertyName);
                    return String.Empty;
            }
        }

        /// <summary>
        /// The first SELECT sums TotalBytes per StartTime into RecvBytes for flows whose
        /// destination is in the group; the second puts sums for flows whose source is in the group
        /// into XmitBytes. The outer SUM ignores the NULL halves, so rows (500,NULL) and (NULL,200)
        /// at 10:00 merge into (500,200). A column stays NULL where one side has no rows at that
        /// time.
        /// </summary>
        protected override string GetTotalBytesChartSQL()
        {
            StringBuilder summarySQL = new StringBuilder();
            StringBuilder selectSQL = new StringBuilder();

            summarySQL.Append(" SELECT StartTime AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ");
            // The detail table name is built from the source node's ID, so each node's flows are
            // read from a table of its own.
            summarySQL.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " );
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort " );
            // FilterSQL is appended straight after this trailing AND, so it must be a non-empty
            // boolean expression for the statement to parse.
            summarySQL.Append(string.Format(" WHERE (DestCorrelation.IPAddressGroupID={0}) AND ", _groupID));
            summarySQL.Append(_filters.FilterSQL);
            summarySQL.Append(" GROUP BY StartTime ");
            summarySQL.Append("\n UNION ALL \n");
            summarySQL.Append(" SELECT StartTime AS DateTime, NULL AS RecvBytes, SUM(TotalBytes) AS XmitBytes ");
            summarySQL.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " );
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort " );
            summarySQL.Append(string.Format(" WHERE (SourceCorrelation.IPAddressGroupID={0}) AND ", _groupID));
            summarySQL.Append(_filters.FilterSQL);
            summarySQL.Append(" GROUP BY StartTime ");

            selectSQL.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            // The outer query groups whatever this transformation returns by [DateTime], so its
            // output must keep the DateTime, RecvBytes and XmitBytes columns.
            selectSQL.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary( summarySQL.ToString(), _filters ));
            selectSQL.Append(" ) AS FlowStats ");
            selectSQL.Append(" GROUP BY [DateTime] ");
            selectSQL.Append(" ORDER BY [DateTime] ");

            return selectSQL.ToString();
        }

        /// <summary>
        /// Same shape as the byte chart, with TotalPackets summed into RecvPackets and XmitPackets.
        /// </summary>
        protected override string GetTotalPacketsChartSQL()
        {
            StringBuilder summarySQL = new StringBuilder();
            StringBuilder selectSQL = new StringBuilder();

            summarySQL.Append(" SELECT StartTime AS DateTime, SUM(TotalPackets) AS RecvPackets, NULL AS XmitPackets ");
            summarySQL.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " );
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort " );
            summarySQL.Append(string.Format(" WHERE (DestCorrelation.IPAddressGroupID={0}) AND ", _groupID));
            summarySQL.Append(_filters.FilterSQL);
            summarySQL.Append(" GROUP BY StartTime ");
            summarySQL.Append("\n UNION ALL \n");
            summarySQL.Append(" SELECT StartTime AS DateTime, NULL AS RecvPackets, SUM(TotalPackets) AS XmitPackets ");
            summarySQL.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " );
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort " );
            summarySQL.Append(string.Format(" WHERE (SourceCorrelation.IPAddressGroupID={0}) AND ", _groupID));
            summarySQL.Append(_filters.FilterSQL);
            summarySQL.Append(" GROUP BY StartTime ");

            selectSQL.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");
            selectSQL.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary( summarySQL.ToString(), _filters ));
            selectSQL.Append(" ) AS FlowStats ");
            selectSQL.Append(" GROUP BY [DateTime] ");
            selectSQL.Append(" ORDER BY [DateTime] ");

            return selectSQL.ToString();
        }

        protected override string GetUniqueVisitorsChartSQL()
        {
            StringBuilder summarySQL = new StringBuilder();
            StringBuilder selectSQL = new StringBuilder();

            // StartTime as float counts days, so multiplying by 1440/minutes slots per day,
            // flooring and dividing back rounds down to the slot start. With 10-minute samples
            // there are 144 slots: 10:37 is 0.44236 days, times 144 gives 63.7, floor 63, and
            // 63/144 days is 10:30. Every value GetSampleMinutes returns divides 1440 exactly, so
            // the integer division loses nothing.
            string dateTime = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes( _filters.Period ) );

            // Counts distinct source addresses per slot, and only for flows whose source is in the
            // group, per the WHERE below.
            summarySQL.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append( dateTime ).Append(" AS DateTime ");
            summarySQL.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " );
            summarySQL.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort " );
            summarySQL.Append(string.Format(" WHERE (SourceCorrelation.IPAddressGroupID={0}) AND ", _groupID));
            summarySQL.Append(_filters.FilterSQL);
            // The whole expression is repeated because SQL Server does not accept a SELECT alias
            // in GROUP BY.
            summarySQL.Append(" GROUP BY ").Append( dateTime );

            selectSQL.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            selectSQL.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary( summarySQL.ToString(), _filters ));
            selectSQL.Append(" ) AS FlowStats ");
            selectSQL.Append(" GROUP BY [DateTime] ");
            selectSQL.Append(" ORDER BY [DateTime] ");

            return selectSQL.ToString();
        }

        #endregion

        #region _OrionNPMObject Members

        public string DeviceType()
        {
            return "Netflow IP Address Group";
        }

        public string Key
        {
            get {
                return _netObjectKey;
            }
        }

        public string Name
        {
            get {
                return _groupName;
            }
        }

        public string ObjectType
        {
            get {
                return "Netflow IP Address Group";
            }
        }

        /// <summary>
        /// String.Clone returns the same instance, and the caller's ref variable is never assigned,
        /// so it comes back unchanged.
        /// </summary>
        public string ParseMacro(ref string Macro)
        {
            // Copied from another ParseMacro, EXCEPT that this method takes a Macro RefInput parameter instead of
            // an input parameter.
            string inputString = (string)Macro.Clone();
            return ParseMacro(inputString);
        }

        /// <summary>
        /// Reports success without reloading anything; the name and range are reloaded only when
        /// NetObjectID is set again.
        /// </summary>
        public bool Refresh()
        {
            return true;
        }

        /// <summary>
        /// No gauge is offered for a group.
        /// </summary>
        public bool SetupGauge(ref Gauge Gauge)
        {
            return false;
        }

        public string Title
        {
            get
            {
                StringBuilder title = new StringBuilder();
                // The link's NetObject is "NG:", the group ID, ";" and the source filter's
                // FilterID, for example "NG:42;7". The period and filter HTML follow the link.
                title.Append("<a href=\"/NetPerfMon/View.asp?View=NetflowIPAddressGroup&NetObject=NG:")
                    .Append(_groupID).Append(";")
                    .Append(((INetflowFilter)_filters.NetflowSource).FilterID).Append("\">")
                    .Append(Name)
                    .Append("</a>");

                title.Append(PeriodHTMLBuilder.BuildTimePeriodHTML(this));
                title.Append(FilterHTMLBuilder.BuildFilterClause(_filters));

                return title.ToString();
            }
        }

        #endregion

        #region NetObjectHandler Members

        /// <summary>
        /// Each Execute method replaces Report with a new report over the current filters. For the
        /// endpoint and country reports, transmitters pass (false, true), receivers (true, false)
        /// and all endpoints (true, true).
        /// </summary>
        public void ExecuteTopApplicationsSQL(int count)
        {
            Report = new TopApplicationsReport(count, _filters);
        }

        public void ExecuteTopEndpointsSQL(int count)
        {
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
