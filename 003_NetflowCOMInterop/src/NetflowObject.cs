/*
 * Serves as the shared base for COM-visible NetFlow objects used from ASP pages. It holds a
 * FilterCollection that describes the flow source, time period and filters, plus a
 * TopObjectsReport whose rows are walked with EOF, MoveFirst and MoveNext. Derived classes set
 * _filters from their net object key and assign Report from their Execute methods. They answer
 * GetProperty by trying the current row, then GetCommonProperty, then their own names. The ASP
 * Session and Response objects are read from the COM+ context, so UserName, permission checks and
 * TrafficHistoryTable work only inside an ASP request. Most lookup failures are logged at debug
 * level and turned into empty strings.
 */
using System;
using System.EnterpriseServices;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using ASPTypeLibrary;
using OrionNPMWeb;
using ValteMex.Netflow.Reporting;
using ValteMex.Logging;

namespace NetflowCOMInterop
{
    public abstract class NetflowObject : ServicedComponent
    {
        /// <summary>
        /// This is the report whose rows are enumerated. It stays null until a derived class
        /// assigns Report, and while it is null EOF returns true and MoveFirst and MoveNext do
        /// nothing.
        /// </summary>
        protected TopObjectsReport _report;
        /// <summary>
        /// This is the cursor over _report, and null means enumeration has not started. The first
        /// EOF or MoveNext call creates it and advances it to the first row.
        /// </summary>
        private IEnumerator<INetflowReportRow> _enumerator;

        /// <summary>
        /// Holds the flow source, period and filters for this object. Derived classes must set it
        /// before most members here are used, because those members dereference it without null
        /// checks.
        /// </summary>
        protected FilterCollection _filters;

        private static Log myLog = new Log();

        private const int _default_report_count = 25;

        public NetflowObject()
        {
        }

        #region public properties

        public abstract string ViewType { get;}

        /// <summary>
        /// A read falls back to an empty string on any exception. A write parses the new value into
        /// a TimePeriod, and if that throws, it rebuilds the earlier period from its name, so a bad
        /// value leaves the previous period in place.
        /// </summary>
        public string Period
        {
            get
            {
                try
                {
                    return _filters.Period.PeriodName;
                }
                catch (Exception ex)
                {
                    myLog.DebugFormat("Caught exception in Period get: \"{0}\"", ex.Message);
                    return string.Empty;
                }
            }
            set
            {
                // The current name is captured before the try so the catch can restore it. This
                // read is outside the catch, so a failure here reaches the caller.
                string originalPeriod = _filters.Period.PeriodName;

                try
                {
                    _filters.Period = new TimePeriod(value);
                }
                catch (Exception ex)
                {
                    myLog.DebugFormat("Caught exception in Period set: \"{0}\"", ex.Message);
                    _filters.Period = new TimePeriod(originalPeriod);
                }
            }
        }

        public string FilterID
        {
            get { return _filters.FilterID; }
        }

        public bool TimePeriodIsAdjusted
        {
            get { return _filters.TimePeriodIsAdjusted; }

        }

        /// <summary>
        /// Creates a web application COM object and selects the NetPerfMon web before resolving the
        /// source. For an interface filter it loads the interface and returns that interface's
        /// node; for any other source it looks the node up directly by the filter ID.
        /// </summary>
        public Node Node
        {
            get
            {
                Node node = null;
                INetflowSourceFilter nsource = _filters.NetflowSource;

                OrionNPMWeb.Application orionAppl = new OrionNPMWeb.Application();
                ((_Application)orionAppl).SelectWeb("NetPerfMon");

                if (nsource is InterfaceFilter)
                {
                    node = (((_Application)orionAppl).GetInterface(nsource.FilterID) as _Interface).Node;
                }
                else
                {
                    node = ((_Application)orionAppl).GetNode(nsource.FilterID);
                }

                Marshal.ReleaseComObject(orionAppl);

                return node;
            }
        }

        /// <summary>
        /// Returns null unless the flow source is an interface filter; the application object is
        /// released in either case.
        /// </summary>
        public Interface Interface
        {
            get
            {
                Interface interf = null;

                OrionNPMWeb.Application orionAppl = new OrionNPMWeb.Application();

                if (_filters.NetflowSource is InterfaceFilter)
                {
                    interf = ((_Application)orionAppl).GetInterface(_filters.NetflowSource.FilterID);
                }

                Marshal.ReleaseComObject(orionAppl);

                return interf;
            }
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Expands all macros found in the supplied string for this object
        /// </summary>
        public string ParseMacro(string macroString)
        {
            return MacroParser.FindAndParseMacros(macroString, this);
        }

        /// <summary>
        /// Return portion of filter ID string after first or last semicolon, depending on supplied parameters
        /// </summary>
        /// <param name="excludePrimary">exclude leading flow source element of filter id</param>
        /// <param name="excludePeriod">exclude trailing time period element of filter id</param>
        /// <returns></returns>
        public string Limitation(
            [In, MarshalAs(UnmanagedType.VariantBool)] bool excludePrimary = false,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool excludePeriod = false)
        {
            // Example with a filter ID shaped "A;B;C": excludePrimary gives "B;C", excludePeriod
            // gives "A;B", and both give "B". With no semicolon, IndexOf returns -1, so
            // excludePrimary keeps the whole string and excludePeriod returns an empty string.
            string filterid = _filters.FilterID;

            if (excludePrimary)
            {
                filterid = filterid.Substring(filterid.IndexOf(";") + 1);
            }

            if (excludePeriod)
            {
                int periodIndex = filterid.LastIndexOf(";");
                filterid = periodIndex >= 0 ? filterid.Substring(0, periodIndex) : string.Empty;
            }

            return filterid;
        }

        /// <summary>
        /// Renders an HTML table of traffic volume in bytes for the past 'x' days
        /// </summary>
        /// <param name="days">number of days of traffic to show</param>
        public void TrafficHistoryTable(int days)
        {
            // determine start/end times for each record primary period
            DateTime prevDay, prevPrevDay;
            // Starts from the object's filters. Each pass of the loop replaces this local with a
            // new one-day collection, so _filters itself is not changed.
            FilterCollection filters = _filters;
            StringBuilder html = new StringBuilder();
            long bigBytes = 0;
            // Keyed by the start of each day window. The value pairs the one-day filter ID, used
            // for the row link, with that day's byte total.
            Dictionary<DateTime, KeyValuePair<string, long>> data = new Dictionary<DateTime, KeyValuePair<string, long>>();

            // get default retention and see how many total days to display
            // account for possible overage in filterperiod start time
            int daysToStoreData = NetflowSettingsDAL.GetDataRetentionDays();
            // Reduces days until the oldest requested day falls inside data retention. Example:
            // with 30 retention days and a period that starts 25 days ago, a request for 10 days
            // drops to about 5.
            DateTime rangeStartTime = DateTimeBoundaryHelper.GetPrevious15MinuteBoundary(DateTime.Now).AddDays(-daysToStoreData);
            while ((((DateTime)_filters.Period.StartTime).AddDays(-days) < rangeStartTime))
            {
                days--;
            }

            html.Append("<table border=\"0\" cellPadding=\"2\" cellSpacing=\"0\" width=\"100%\">\n");
            html.Append(
                "\t<tr>" +
                    "\t\t<td class=\"PropertyHeader\">Date</td>" +
                    "\t\t<td class=\"PropertyHeader\" colspan=\"2\">Bytes Sent/Received</td>" +
                    "\t</tr>");


            // build up report data for each interval in the Dictionary<DataTime,KeyValuePair<string,long>>
            for (int i = 0; i < days; i++)
            {
                // Each pass derives a one-day window from the start of the previous window.
                // prevDay is the boundary for offset 0 and prevPrevDay the boundary one day
                // earlier, and the period string joins them with '~'. Because filters is then
                // reassigned, the next pass begins from prevPrevDay and steps back one more day.
                prevDay = DateTimeBoundaryHelper.GetPreviousDayBoundary(0, (DateTime)filters.Period.StartTime);
                prevPrevDay = DateTimeBoundaryHelper.GetPreviousDayBoundary(1, prevDay);
                filters = new FilterCollection(filters.FilterID);
                filters.Period = new TimePeriod(prevPrevDay + "~" + prevDay);

                // get big bytes that we will use to calculate percent bar widths
                long bytes = ScalarReports.GetTotalBytes(filters);
                // Tracks the busiest day so that bar widths are scaled against it.
                bigBytes = Math.Max(bytes, bigBytes);

                // add the record to the rendering dictionary
                data.Add(prevPrevDay, new KeyValuePair<string, long>(filters.FilterID, bytes));
            }

            // create html for display
            foreach (KeyValuePair<DateTime, KeyValuePair<string, long>> kvp in data)
            {
                // assemble template
                string url = "/NetPerfMon/View.asp?View=NetflowProtocol&NetObject=N" + kvp.Value.Key;
                // The width is the day's share of the busiest day in percent, with a floor of 1
                // pixel. Math.Max(1, bigBytes) avoids division by zero when every day is empty.
                // Example: 500 of 2000 bytes gives 25, and 0 bytes gives 1.
                long barWidth = Math.Max(1, (long)(((double)(kvp.Value.Value) / (double)Math.Max(1, bigBytes)) * 100));

                html.Append("<tr>");
                html.Append("<td class=\"Property\"><a href=\"").Append(url).Append("\">");
                html.Append(kvp.Key.ToShortDateString());
                html.Append("</a></td>\n");
                html.Append("<td class=\"Property\"><a href=\"").Append(url).Append("\">");
                // Formats the raw byte count through the totalbytes macro instead of printing the
                // number directly.
                html.Append(MacroParser.ParseMacro("totalbytes", kvp.Value.Value));
                html.Append("</a></td>\n");
                html.Append("<td class=\"Property\"><a href=\"").Append(url).Append("\">");
                html.Append("<img src=\"/NetPerfMon/images/Bar.Green.gif\" height=\"10\" border=\"0\" width=\"" + barWidth + "\" />");
                html.Append("</a></td>\n");
                html.Append("</tr>");
            }
            html.Append("</table>\n");

            html.Append("<br />\n");

            // The markup is written straight to the ASP Response of the current context rather
            // than returned.
            GetResponse().Write(html.ToString());

        }

        #endregion


        protected string UserName
        {
            get
            {
                // Reads AccountID from the ASP Session in the COM+ context.
                // CheckForAccountLimitations uses this value as the user name.
                ASPTypeLibrary.Session session = (ASPTypeLibrary.Session)ContextUtil.GetNamedProperty("Session");
                return (string)session.get_Value("AccountID");                

            }
        }

        /// <summary>
        /// Assigns the report for enumeration
        /// </summary>
        protected TopObjectsReport Report
        {
            set
            {
                // Setting a new report drops the old cursor, so the next EOF, MoveFirst or
                // MoveNext starts at the first row of the new report.
                _report = value;
                _enumerator = null;
            }
        }

        protected int DefaultReportCount
        {
            get
            {
                return _default_report_count;
            }
        }

        protected override void Activate()
        {
            base.Activate();
        }

        /// <summary>
        /// Returns the requested property for a netflow record, if any.  This is 
        /// called from derived classes, so cannot be private.
        /// </summary>
        /// <param name="property">A property name string</param>
        /// <returns>The properpy value for the current record, if 'property' is the name
        /// of a property that applies to this record.  Otherwise, string.Empty.</returns>
        protected string GetRowProperty(string property)
        {
            try
            {
                // Returns an empty string before enumeration starts and on any failure. This lets
                // GetProperty fall through to the common and type-specific lookups.
                if (_enumerator == null)
                {
                    return string.Empty;
                }

                return Convert.ToString(_enumerator.Current.GetValue(property));
            }
            catch (Exception ex)
            {
                myLog.DebugFormat("Caught exception in GetRowProperty: \"{0}\".", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// This returns specific netflow object property values that are object type independent;
        /// for instance, TotalTrafficBytes applies regardless if the FilterCollection contains
        /// a flow source of a Node, Interface, ProtocolCode, or ConversationPair.
        /// As such, all derived classes will call this method.
        /// </summary>
        /// <param name="property">A property name string</param>
        /// <returns>
        /// The property value if 'property' is a valid name, otherwise string.Empty.
        /// </returns>
        protected string GetCommonProperty(string property)
        {
            try
            {
                // Matching ignores case, and several names also accept a spaced form. Unknown
                // names and any exception yield an empty string, so callers can go on to other
                // lookups.
                switch (property.ToLowerInvariant())
                {
                    case "nodeid":
                        return _filters.NetflowSource.NodeID.ToString();

                    case "period":
                        return _filters.Period.PeriodName;

                    case "samplesize":
                        return OrionWebHelper.GetSampleSize(_filters.Period);

                    case "totaltrafficbytes":
                    case "total traffic bytes":
                        return ScalarReports.GetTotalBytes(_filters).ToString();

                    case "totaltrafficpackets":
                    case "total traffic packets":
                        return ScalarReports.GetTotalPackets(_filters).ToString();

                    // The chart SQL cases call the derived class, which builds the query for its
                    // own source type.
                    case "totalbyteschartsql":
                        return GetTotalBytesChartSQL();

                    case "totalpacketschartsql":
                        return GetTotalPacketsChartSQL();

                    case "uniquevisitorschartsql":
                        return GetUniqueVisitorsChartSQL();

                    default:
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                myLog.DebugFormat(
                    "Caught exception in NetflowObject.GetCommonProperty; propName = \"{0}\"; exception: \"{1}\"",
                    property, ex.Message);

                return string.Empty;
            }
        }

        public abstract string GetProperty(
            [In, MarshalAs(UnmanagedType.BStr)] string Property,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool Cooked = true,
            [In, MarshalAs(UnmanagedType.VariantBool)] bool HTML = true);

        #region chart sql helpers

        protected abstract string GetTotalBytesChartSQL();
        protected abstract string GetTotalPacketsChartSQL();
        protected abstract string GetUniqueVisitorsChartSQL();

        #endregion
        #region Implementation of OrionNPMObject

        public bool EOF()
        {
            // On the first call EOF creates the cursor and advances it once, so it both tests for
            // rows and positions on the first row. Later calls report the end when Current is
            // null.
            if (_report == null)
            {
                return true;
            }

            if (_enumerator == null)
            {
                _enumerator = _report.GetEnumerator();
                return _enumerator.MoveNext() == false;
            }

            return (_enumerator.Current == null);
        }

        public void MoveFirst()
        {
            if (_report == null)
            {
                return;
            }
            // Always starts again from a fresh enumerator and moves onto the first row.
            _enumerator = _report.GetEnumerator();
            _enumerator.MoveNext();
        }

        public void MoveNext()
        {
            if (_report == null)
            {
                return;
            }
            // Without a prior EOF or MoveFirst, this creates the cursor and places it on the first
            // row. The MoveNext that follows then lands on the second row.
            if (_enumerator == null)
            {
                _enumerator = _report.GetEnumerator();
                _enumerator.MoveNext();
            }
            _enumerator.MoveNext();
        }

        public int RecordCount
        {
            get 
            { 
                // Returns zero when no report has been assigned.
                return _report != null ? _report.RowCount : 0; 
            }
        }

        #endregion

        /// <summary>
        /// Returns an ASP Response object for the current ServicedComponent context,
        /// Can be used to write output to a client display.
        /// </summary>
        protected ASPTypeLibrary.Response GetResponse()
        {
            // Needs an ASP request context; ContextUtil looks up the intrinsic Response object by
            // name.
            return (ASPTypeLibrary.Response)ContextUtil.GetNamedProperty("Response");
        }

        protected void CheckForAccountLimitations(INetflowSourceFilter source)
        {
            // Interface sources are checked by interface ID and every other source by node ID. A
            // denial throws ApplicationException, which the NetflowProtocol NetObjectID setter
            // logs and rethrows.
            bool criteriaFound = true;
            int id = -1;

            if (source is InterfaceFilter)
            {
                id = (int)(source as InterfaceFilter).InterfaceID;
                criteriaFound = LimitationManager.Instance.CanUserSeeInterface(UserName, id);
            }
            else
            {
                id = (int)source.NodeID;
                criteriaFound = LimitationManager.Instance.CanUserSeeNode(UserName, id);
            }

            if (criteriaFound == false)
            {
                string Message = string.Format("User \"{0}\" does not have permission to view this NetFlow source (Id = {1}).",
                    UserName, id);

                throw new ApplicationException(Message);
            }
        }

        /// <summary>
        /// Creates a string with object metadata required for an Orion console submenu for this object
        /// </summary>
        protected string BuildObjectMenu(int NodeID)
        {
            // Looks up the node's IP address, DNS name and community string, then the GUID
            // registered for that community. The menu text is built only when IP, DNS and GUID are
            // all non-empty, in the form " IP='<ip>' Hostname='<dns>' Community='GUID{<guid>}' ".
            // Otherwise it returns an empty string.
            string objectMenu = "";
            string IP = "";
            string DNS = "";
            string communityGUID = "";
            string communityString = "";

            try
            {
                string sql = "Select IP_Address, DNS, Community From Nodes Where NodeID = @NodeID";
                using (System.Data.SqlClient.SqlCommand cmd = ValteMex.Orion.Common.SqlHelper.GetTextCommand(sql))
                {
                    cmd.Parameters.AddWithValue("@NodeID", NodeID);
                    using (System.Data.IDataReader reader = ValteMex.Orion.Common.SqlHelper.ExecuteReader(cmd))
                    {
                        // If several rows are returned, the values from the last row are kept.
                        while (reader.Read())
                        {
                            IP = ValteMex.Orion.Common.DatabaseFunctions.GetString(reader, 0);
                            DNS = ValteMex.Orion.Common.DatabaseFunctions.GetString(reader, 1);
                            communityString = ValteMex.Orion.Common.DatabaseFunctions.GetString(reader, 2);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure in either query abandons the menu and returns an empty string.
                myLog.DebugFormat("Caught exception in BuildObjectMenu: \"{0}\"", e.Message);
                return string.Empty;
            }

            try
            {
                string sql = "Select GUID From WebCommunityStrings Where CommunityString = @CommunityString";
                using (System.Data.SqlClient.SqlCommand cmd = ValteMex.Orion.Common.SqlHelper.GetTextCommand(sql))
                {
                    // A null community string is sent as DBNull.Value, because AddWithValue needs
                    // that in place of a null parameter value.
                    cmd.Parameters.AddWithValue("@CommunityString", (object)communityString ?? DBNull.Value);
                    using (System.Data.IDataReader reader = ValteMex.Orion.Common.SqlHelper.ExecuteReader(cmd))
                        while (reader.Read())
                            communityGUID = reader[0].ToString();
                }
            }
            catch (Exception e)
            {
                myLog.DebugFormat("Caught exception in BuildObjectMenu: \"{0}\"", e.Message);
                return string.Empty;
            }

            if (IP != "" && DNS != "" && communityGUID != "")
                objectMenu = " IP='" + IP + "' Hostname='" + DNS + "' Community='GUID{" + communityGUID + "}' ";

            return objectMenu;
        }
    }
}
