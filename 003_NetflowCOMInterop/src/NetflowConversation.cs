/*
 * Provides a COM-creatable object for the ASP Netflow pages that represents traffic between two
 * endpoints. The endpoints are identified by their IP sort values inside a filter collection.
 * Setting NetObjectID parses a key of the form "NC:<ipSort1>-<ipSort2>;<filterID>" and fills the
 * fields that the rest of the class reads. That makes it the step that must happen before
 * GetProperty, ConversationTrafficDetails, Title or Key give meaningful output. GetProperty
 * answers page macros, and it also builds chart SQL that splits bytes by direction.
 * ConversationTrafficDetails writes a per-flow HTML table to the ASP response, colouring protocols
 * and ports through a fixed palette.
 */
using System;
using System.Text;
using ValteMex.Logging;
using System.Runtime.InteropServices;
using System.Reflection;
using ValteMex.Netflow.Reporting;

namespace NetflowCOMInterop
{
    /// <summary>
    /// AutoDual exposes both an IDispatch and a vtable interface. The ProgId and Guid are how ASP
    /// pages create the object, so changing them breaks existing registrations.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
        ProgId("NetflowCOMInterop.NetflowConversation"),
        Guid("29A278F7-3EF4-41dd-83B9-6B1FD59EBCF9")]
    public class NetflowConversation : NetflowObject, OrionNPMWeb._OrionNPMObject
    {
        /// <summary>
        /// One static logger shared by all instances; the constructor points logging at the
        /// assembly's config file.
        /// </summary>
        static Log myLog = new Log();

        /// <summary>
        /// The four fields are filled only by the NetObjectID setter. Until then they are null, and
        /// Key, IPRange and the SQL builder produce empty or zero endpoints.
        /// </summary>
        private string _ipSort1;
        private string _ipSort2;
        private string _hostname1;
        private string _hostname2;

        public string NetObjectID
        {
            get
            {
                return this._netObjectKey;
            }
            set
            {
                if (value.StartsWith("NC:"))
                {
                    // The key is stored before parsing. After a parse failure, NetObjectID still
                    // returns the rejected value.
                    _netObjectKey = value;
                    try
                    {
                        // For "NC:100-200;F", the collection is built from "F", ipSorts becomes
                        // "NC:100-200" and then "100-200", giving _ipSort1 "100" and _ipSort2
                        // "200". A key with no ";" or no "-" makes Substring throw, and that ends
                        // up in the catch below.
                        _filters = new FilterCollection(_netObjectKey.Substring(value.IndexOf(";") + 1));
                        string ipSorts = value.Substring(0, value.IndexOf(";"));
                        ipSorts = ipSorts.Substring(3);
                        _ipSort1 = ipSorts.Substring(0, ipSorts.IndexOf("-"));
                        _ipSort2 = ipSorts.Substring(ipSorts.IndexOf("-") + 1);

                        _hostname1 = LookupFunctionsDAL.LookupHostname(_ipSort1);
                        _hostname2 = LookupFunctionsDAL.LookupHostname(_ipSort2);

                        CheckForAccountLimitations(_filters.NetflowSource);
                    }
                    catch (Exception ex)
                    {
                        // Every parsing, lookup or account check exception is logged with the full
                        // key, then rethrown as an ArgumentException that wraps the cause.
                        myLog.Error("Failure parsing NetflowConversation key: " + value, ex);
                        throw new ArgumentException("Failure parsing NetObject key.", ex);
                    }
                }
                else
                {
                    throw new ArgumentException("Cannot construct a NetflowConversation from a key that does not begin with \"NC:\".");
                }
            }
        }

        private string _netObjectKey;

        /// <summary>
        /// Fifteen-entry palette indexed by LookupColor. The same number always maps to the same
        /// colour, so a port or protocol keeps its colour across rows.
        /// </summary>
        private string[] _colors = new string[] { "#FF0000", "#009900", "#0000FF", "#990000", "#009999", "#ff9966", "#c800c8", "#ff6666", "#33c833", "#9999ff", "#999900", "#c866c8", "#666666", "#996633", "#666600" };

        /// <summary>
        /// Loads logging settings from "&lt;assembly path&gt;.config". Any exception is swallowed,
        /// so creating the object from COM never fails because of logging setup.
        /// </summary>
        public NetflowConversation()
        {
            try 
            {
                string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().Location;
                Log.Configure(assemblyName + ".config"); 
            }
            catch (Exception)
            {

            }
        }

        #region NetflowObject Implementation

        public override string ViewType
        {
            get { return "NetflowConversation"; }
        }

        /// <summary>
        /// Resolves a macro name in this order: current report row, then the common properties of
        /// the base object, then the names specific to conversations. Only a non-empty result from
        /// the first two stages goes through ParseMacro with the method part. An empty value falls
        /// through to the next stage. The conversation-specific names return raw text, and an
        /// unknown name is logged at debug level and gives an empty string.
        /// </summary>
        public override string GetProperty (
                [In,
                MarshalAs(UnmanagedType.BStr)] string Property,
                [In,
                MarshalAs(UnmanagedType.VariantBool)] bool Cooked = true,
                [In,
                MarshalAs(UnmanagedType.VariantBool)] bool HTML = true)
        {
            string property = string.Empty;
            string method = string.Empty;

            // Splits the incoming macro into a property name and a method part. The property name
            // drives the lookups below, and the method part goes to ParseMacro.
            MacroParser.SplitToNameAndMethod(Property, out property, out method);

            string retVal = GetRowProperty(property);

            if (!string.IsNullOrEmpty(retVal))
            {
                return MacroParser.ParseMacro(method, retVal, Cooked, HTML);
            }

            retVal = GetCommonProperty(property);

            if (!string.IsNullOrEmpty(retVal))
            {
                return MacroParser.ParseMacro(method, retVal, Cooked, HTML);
            }

            // The lower-casing makes these three names match regardless of case.
            switch (property.ToLowerInvariant())
            {
                case "conversationbytestransferredchartsql": return GetConversationBytesTransferredChartSQL();
                case "ip1": return Utils.IPFromIPSort(_ipSort1);
                case "ip2": return Utils.IPFromIPSort(_ipSort2);
                default:
                    myLog.DebugFormat("Could not find property \"{0}\"", property);
                    return string.Empty;
            }
        }

        protected override string GetTotalBytesChartSQL()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override string GetTotalPacketsChartSQL()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override string GetUniqueVisitorsChartSQL()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Builds a time series of bytes in each direction. The first SELECT counts rows sent by
        /// endpoint 2 as RecvBytes, and the second counts rows sent by endpoint 1 as XmitBytes.
        /// Each half fills the other column with NULL. Both read NetflowDetail_&lt;source
        /// NodeID&gt;, the table for the filter source's node, and apply the same FilterSQL.
        /// </summary>
        private string GetConversationBytesTransferredChartSQL()
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            long ipSortValue1;
            long ipSortValue2;
            // TryParse leaves 0 on failure, so a non-numeric sort value turns into SourceIPSort=0
            // rather than an exception. Only the parsed long is written into the SQL.
            long.TryParse(_ipSort1, out ipSortValue1);
            long.TryParse(_ipSort2, out ipSortValue2);

            sb1.Append(" SELECT StartTime AS DateTime, SUM(TotalBytes) AS RecvBytes, NULL AS XmitBytes ");
            sb1.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            // The two FlowCorrelation joins, aliased SourceCorrelation and DestCorrelation, are
            // added only when the collection reports RequiresCorrelationJoin. Both halves must
            // match, or the UNION ALL would combine differently filtered rows.
            if (_filters.RequiresCorrelationJoin)
            {
                sb1.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }

            sb1.AppendFormat(" WHERE (SourceIPSort={0}) AND ", ipSortValue2);
            sb1.Append(_filters.FilterSQL);
            sb1.Append(" GROUP BY StartTime ");
            sb1.Append("\n UNION ALL \n");

            sb1.Append(" SELECT StartTime AS DateTime, NULL AS RecvBytes, Sum(TotalBytes) AS XmitBytes ");
            sb1.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                sb1.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }

            sb1.AppendFormat(" WHERE (SourceIPSort={0}) AND ", ipSortValue1);
            sb1.Append(_filters.FilterSQL);
            sb1.Append(" GROUP BY StartTime ");

            // The outer query sums per DateTime, so a receive row and a transmit row for the same
            // time merge into one row. For example, (t, 500, NULL) and (t, NULL, 300) become (t,
            // 500, 300). The inner union first goes through
            // TimePeriodSettingsHelper.TransformSimpleSQLForSummary with the same filters.
            sb2.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            sb2.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sb1.ToString(), _filters));
            sb2.Append(" ) AS FlowStats ");
            sb2.Append(" GROUP BY [DateTime] ");
            sb2.Append(" ORDER BY [DateTime] ");

            return sb2.ToString();
        }

        #endregion

        public void ConversationTrafficDetails()
        {
            // The report is assigned before the loop below, which reads rows through EOF,
            // GetRowProperty and MoveNext.
            this.Report = new ConversationDetailsReport(0, _filters, _ipSort1, _ipSort2);

            StringBuilder retVal = new StringBuilder();

            // The header links open each endpoint's view with this object's full FilterID, so the
            // current filters and period carry over.
            string ip1link = string.Format("/NetPerfMon/View.asp?View=NetflowEndpoint&NetObject=NE:{0};{1}", _ipSort1, this.FilterID);
            string ip2link = string.Format("/NetPerfMon/View.asp?View=NetflowEndpoint&NetObject=NE:{0};{1}", _ipSort2, this.FilterID);

            retVal.AppendLine(@"<table border=""0"" cellPadding=""2"" cellSpacing=""0"" width=""100%"" >");

            retVal.AppendLine(@"<tr>");
            retVal.AppendLine(@"<td class=""PropertyHeader"" >Date/Time</td>");
            retVal.AppendLine(@"<td class=""PropertyHeader"" >&nbsp;</td>");
            retVal.AppendFormat(@"<td class=""PropertyHeader"" ><a href=""{0}"">{1}</a></td>" + "\n", System.Security.SecurityElement.Escape(ip1link), System.Security.SecurityElement.Escape(_hostname1));
            retVal.AppendLine(@"<td class=""PropertyHeader"" width=""40"" align=""center"" ><image src=""/NetPerfMon/Images/Direction.Both.gif""></td>");
            retVal.AppendFormat(@"<td class=""PropertyHeader"" ><a href=""{0}"">{1}</a></td>" + "\n", System.Security.SecurityElement.Escape(ip2link), System.Security.SecurityElement.Escape(_hostname2));
            retVal.AppendLine(@"<td class=""PropertyHeader"" >&nbsp;</td>");
            retVal.AppendLine(@"<td class=""PropertyHeader"" >Bytes</td>");
            retVal.AppendLine(@"<td class=""PropertyHeader"" >Packets</td>");
            retVal.AppendLine(@"</tr>");

            // Writes one row per flow. The left port column always holds endpoint 1's port. When
            // endpoint 1 is the source, its SourcePort goes left with a right arrow. Otherwise its
            // DestPort goes left with a left arrow and the source port goes right.
            while (!EOF())
            {
                retVal.AppendLine(@"<tr>");

                retVal.AppendFormat(@"<td class=""Property"" nowrap=""1"">{0}</td>" + "\n", GetRowProperty("DateTime"));
                retVal.AppendFormat(@"<td class=""Property"" nowrap=""1"" ><font color=""{0}"">{1}</font></td>" + "\n", LookupColor(GetRowProperty("protocolid")), GetRowProperty("protocolname"));

                // Convert.ToInt64 throws on a non-numeric SourceIPSort or _ipSort1, which stops
                // the whole table.
                if (Convert.ToInt64(GetRowProperty("SourceIPSort")) == Convert.ToInt64(_ipSort1))
                {
                    retVal.AppendFormat(@"<td class=""Property"" nowrap=""1"" ><font color=""{0}"">{1}</font></td>" + "\n", LookupColor(GetRowProperty("SourcePort")), CreatePortName(GetRowProperty("SourcePort"), GetRowProperty("SourcePortName")));
                    retVal.AppendLine(@"<td class=""Property"" nowrap=""1"" align=""center"" ><img src=""/NetPerfMon/images/Direction.Right.gif"" /></td>");
                    retVal.AppendFormat(@"<td class=""Property"" nowrap=""1"" ><font color=""{0}"">{1}</font></td>" + "\n", LookupColor(GetRowProperty("DestPort")), CreatePortName(GetRowProperty("DestPort"), GetRowProperty("DestPortName")));
                }
                else
                {
                    retVal.AppendFormat(@"<td class=""Property"" nowrap=""1"" ><font color=""{0}"">{1}</font></td>" + "\n", LookupColor(GetRowProperty("DestPort")), CreatePortName(GetRowProperty("DestPort"), GetRowProperty("DestPortName")));
                    retVal.AppendLine(@"<td class=""Property"" nowrap=""1"" align=""center"" ><img src=""/NetPerfMon/images/Direction.Left.gif"" /></td>");
                    retVal.AppendFormat(@"<td class=""Property"" nowrap=""1"" ><font color=""{0}"">{1}</font></td>" + "\n", LookupColor(GetRowProperty("SourcePort")), CreatePortName(GetRowProperty("SourcePort"), GetRowProperty("SourcePortName")));
                }

                retVal.AppendLine(@"<td class=""Property"" nowrap=""1"" >&nbsp;</td>");
                retVal.AppendFormat(@"<td class=""Property"" nowrap=""1"" >{0}</td>" + "\n", MacroParser.ParseMacro("TotalBytes", GetRowProperty("TotalBytes")));
                retVal.AppendFormat(@"<td class=""Property"" nowrap=""1"" >{0}</td>" + "\n", MacroParser.ParseMacro("TotalPackets", GetRowProperty("TotalPackets")));

                retVal.AppendLine(@"</tr>");

                // MoveNext must stay inside the loop; without it EOF never changes and the loop
                // never ends.
                this.MoveNext();
            }

            ((ASPTypeLibrary.IResponse)this.GetResponse()).Write(retVal.ToString());
        }

        /// <summary>
        /// Uses the absolute value modulo the palette length. Port 80 gives 80 % 15 = 5, which is
        /// "#ff9966", and -7 gives index 7, "#ff6666". A non-numeric string makes Convert.ToInt64
        /// throw.
        /// </summary>
        private string LookupColor(string num)
        {
            long val = Convert.ToInt64(num);

            if (val < 0)
            {
                val *= -1;
            }

            return _colors[val % _colors.Length];
        }

        /// <summary>
        /// Ports 0 and 1 get fixed labels. Any other port becomes the name followed by the number
        /// in parentheses with no space, e.g. "http" and "80" give "http(80)".
        /// </summary>
        private string CreatePortName(string port, string name)
        {
            long val = Convert.ToInt64(port);
            if ((val <= 1) && (val >= 0))
            {
                switch (val)
                {
                    case 0:
                        return "Random High Port";

                    case 1:
                        return "Unmonitored Traffic";
                }
            }

            return name + string.Format("({0})", port);
        }

        #region OrionNPMObject.cs

        public string DeviceType()
        {
            return "Netflow Conversation";
        }

        public string Key
        {
            // Same "NC:<ipSort1>-<ipSort2>;<filterID>" layout that the NetObjectID setter parses,
            // so a Key can be fed back in to rebuild the object.
            get { return string.Format(@"NC:{0}-{1};{2}", _ipSort1, _ipSort2, FilterID); }
        }

        public string IPRange
        {
            get
            {
                // Key fragment without the "N" and without a filter ID. PeriodHTMLBuilder puts it
                // in front of a filter ID, and with the "N" added the result becomes a full
                // "NC:...;..." NetObject.
                return string.Format(@"C:{0}-{1};", _ipSort1, _ipSort2);
            }
        }

        public string Name
        {
            // Looks up both hostnames again on every read instead of using the values cached by
            // the setter.
            get { return string.Format(@"Between {0} and {1}", LookupFunctionsDAL.LookupHostname(_ipSort1), LookupFunctionsDAL.LookupHostname(_ipSort2)); }
        }

        public string ObjectType
        {
            get { return "Netflow Conversation"; }
        }

        public string ParseMacro(ref string Macro)
        {
            // Clones the by-ref COM string and passes it to the other ParseMacro overload.
            string input = (string)Macro.Clone();
            
            return this.ParseMacro(input);
        }

        public bool Refresh()
        {
            return true;
        }

        public bool SetupGauge(ref OrionNPMWeb.Gauge Gauge)
        {
            return false;
        }

        public string Title
        {
            get 
            {
                StringBuilder retVal = new StringBuilder();

                // The title link uses only the source filter's FilterID rather than the full
                // FilterID. The time period menu and the filter list with remove buttons follow
                // it.
                retVal.Append("<a href=\"/NetPerfMon/View.asp?View=NetflowConversation&NetObject=NC:").
                    Append(System.Security.SecurityElement.Escape(_ipSort1)).Append("-").
                    Append(System.Security.SecurityElement.Escape(_ipSort2)).Append(";").
                    Append(System.Security.SecurityElement.Escape(((INetflowFilter)this._filters.NetflowSource).FilterID)).Append("\">").
                    Append(System.Security.SecurityElement.Escape(Name)).Append("</a>");

                retVal.Append(PeriodHTMLBuilder.BuildTimePeriodHTML(this));
                retVal.Append(FilterHTMLBuilder.BuildFilterClause(_filters));

                return retVal.ToString();
            }
        }

        #endregion
    }
}
