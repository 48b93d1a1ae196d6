/*
 * Exposes a single NetFlow protocol to ASP pages as a COM object with an auto-dual interface.
 * Setting NetObjectID from an "NP:" key parses the protocol number, looks up its names, builds the
 * FilterCollection and checks the user's permission, and most other members rely on that having
 * succeeded. The Execute methods assign a top-N report, which the inherited EOF and MoveNext
 * cursor then walks. GetProperty resolves a name against the current row, then the common
 * properties, then the protocol fields. The chart helpers build SQL over the flow table of the
 * source node.
 */
using System;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using OrionNPMWeb;
using ASPTypeLibrary;
using ValteMex.Netflow.Reporting;
using ValteMex.Logging;

namespace NetflowCOMInterop
{
    [ProgId("NetflowCOMInterop.NetflowProtocol")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("3BD1A632-E22C-4d3a-A95B-3B0737888C27")]
    public class NetflowProtocol : NetflowObject, _OrionNPMObject
    {
        private static Log myLog = new Log();

        /// <summary>
        /// Holds the full key as given, for example "NP:80;...", and Key and NetObjectID return it
        /// unchanged.
        /// </summary>
        private string _netObjectKey;
        /// <summary>
        /// Holds the number parsed from the key. It stays 0 until NetObjectID is set, and while it
        /// is 0 Refresh returns false.
        /// </summary>
        private int _protocolNumber;
        private string _shortProtocolName;
        private string _longProtocolName;

        public NetflowProtocol()
            : base()
        {
            // Loads logging settings from the .config file that sits beside the assembly. Any
            // failure is swallowed, so a missing file does not stop the object being created.
            try
            {
                string assemblyPath = Assembly.GetExecutingAssembly().Location;
                Log.Configure(assemblyPath + ".config");
            }
            catch (System.Exception)
            {
            }
        }

        #region Implementation of _OrionNPMObject

        public string NetObjectID
        {
            get
            {
                return _netObjectKey;
            }
            set
            {
                // Keys without the "NP:" prefix are rejected with ArgumentException. The key is
                // stored before parsing, so a parse that fails later still leaves it set.
                if (value.StartsWith("NP:"))
                {
                    _netObjectKey = value;

                    try
                    {
                        string re = "^NP:\\d+";

                        // The regex matches "NP:" plus the digits that follow, and Substring(3)
                        // keeps only the digits: "NP:80;..." gives 80. If no digits follow, the
                        // match is empty and Substring throws; the catch logs that error and
                        // rethrows it.
                        _protocolNumber = Convert.ToInt32(new Regex(re).Match(value).Value.Substring(3));
                        _longProtocolName = LookupFunctionsDAL.LookupProtocolName(_protocolNumber, false);
                        _shortProtocolName = LookupFunctionsDAL.LookupProtocolName(_protocolNumber, true);
                        // Dropping the first character turns the key into a filter ID that starts
                        // with "P:", so "NP:80;..." becomes "P:80;...".
                        _filters = new FilterCollection(_netObjectKey.Substring(1));

                        // Throws when the user may not see the node or interface behind the
                        // source, and the catch below logs and rethrows it.
                        CheckForAccountLimitations(_filters.NetflowSource);
                    }
                    catch (Exception ex)
                    {
                        myLog.Error(string.Format("Caught exception in NetflowProtocol while attempting to set NetObjectID to {0}: {1}", value, ex.Message), ex);

                        throw;
                    }
                }
                else
                {
                    throw new ArgumentException("Cannot construct a NetflowProtocol from a key that does not begin with \"NP:\".");
                }
            }
        }

        public string DeviceType()
        {
            return "Netflow Protocol";
        }

        public override string GetProperty(
                    [In, MarshalAs(UnmanagedType.BStr)] string Property,
                    [In, MarshalAs(UnmanagedType.VariantBool)] bool Cooked = true,
                    [In, MarshalAs(UnmanagedType.VariantBool)] bool HTML = true)
        {
            string propName = string.Empty;
            string macroExpression = string.Empty;

            // propName is looked up in three stages, and macroExpression is applied to whichever
            // value is found first.
            MacroParser.SplitToNameAndMethod(Property, out propName, out macroExpression);

            // apply <Property>.<Method>, i.e. <Protocol.Name.Ucase>
            string rowProperty = GetRowProperty(propName);

            // An empty row value counts as not found, so a column that really is empty falls
            // through to the later lookups.
            if (!string.IsNullOrEmpty(rowProperty))
            {
                return MacroParser.ParseMacro(macroExpression, rowProperty, Cooked, HTML);
            }

            // check common properties
            rowProperty = GetCommonProperty(propName);

            if (!string.IsNullOrEmpty(rowProperty))
            {
                return MacroParser.ParseMacro(macroExpression, rowProperty, Cooked, HTML);
            }

            // protocol specific properties
            switch (propName.ToLowerInvariant())
            {
                // The name, protocol name and protocol ID cases return raw values and ignore the
                // macro expression; only protocol number applies it.
                case "name":
                    return this.Name;

                case "protocol name":
                case "protocolname":
                    return _longProtocolName;

                // Returns the number with a "P:" prefix, for example "P:80".
                case "protocolid":
                    return "P:" + _protocolNumber;

                case "protocolnumber":
                case "protocol number":
                    return MacroParser.ParseMacro(macroExpression, _protocolNumber, Cooked);
            }

            // Unknown names are logged and return an empty string instead of raising an error.
            myLog.DebugFormat("Could not find property \"{0}\"", propName);

            return string.Empty;
        }

        public string Key
        {
            get { return _netObjectKey; }
        }

        public string Name
        {
            get { return _longProtocolName; }
        }

        public string ObjectType
        {
            get { return "Netflow Protocol"; }
        }

        public override string ViewType
        {
            get { return "NetflowProtocol"; }
        }

        public string ParseMacro(ref string Macro)
        {
            // Hands the text to the inherited ParseMacro. Macro is never reassigned, so the
            // caller's variable is unchanged.
            string copyOfString = (string)Macro.Clone();
            return this.ParseMacro(copyOfString);
        }

        public bool Refresh()
        {
            // Reads both names again, but reports success only when the protocol number is above
            // zero.
            _shortProtocolName = LookupFunctionsDAL.LookupProtocolName(_protocolNumber, true);
            _longProtocolName = LookupFunctionsDAL.LookupProtocolName(_protocolNumber);
            return _protocolNumber > 0;
        }

        public bool SetupGauge(ref Gauge Gauge)
        {
            // Returns false because no gauge is set up for protocols.
            return false;
        }

        public string Title
        {
            get
            {
                StringBuilder retVal = new StringBuilder();

                // Builds a link back to this view from "NP:", the protocol number and the source's
                // filter ID. The period HTML and filter clause are appended after the link.
                retVal.Append("<a href=\"/NetPerfMon/View.asp?View=NetflowProtocol&NetObject=NP:").Append(_protocolNumber).Append(";").Append(_filters.NetflowSource.FilterID).Append("\">").Append(Name).Append("</a>");
                retVal.Append(PeriodHTMLBuilder.BuildTimePeriodHTML(this));
                retVal.Append(FilterHTMLBuilder.BuildFilterClause(_filters));

                return retVal.ToString();
            }
        }

        public void ExecuteTopApplicationsSQL(int count)
        {
            // Each Execute method replaces Report, which resets the cursor. The endpoint,
            // transmitter and receiver variants, and the source and destination country variants,
            // differ only in the two booleans they pass.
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

        #endregion
        #region chart sql helpers  

        /// <summary>
        /// Sums bytes per StartTime from the flow table named after the source node. The two
        /// FlowCorrelation joins are added only when the filters require them. The outer query
        /// wraps the summary transform and sums again by DateTime in time order. Both the received
        /// and transmitted columns carry the same SUM(TotalBytes).
        /// </summary>
        protected override string GetTotalBytesChartSQL()
        {

            StringBuilder componentSQL = new StringBuilder();
            StringBuilder returnSQL = new StringBuilder();
            componentSQL.Append(" SELECT StartTime AS DateTime, SUM(TotalBytes) AS RecvBytes, SUM(TotalBytes) AS XmitBytes ");
            componentSQL.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID.ToString()).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                componentSQL.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                            " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            componentSQL.Append(" WHERE ");
            componentSQL.Append(_filters.FilterSQL);
            componentSQL.Append(" GROUP BY StartTime ");

            returnSQL.Append(" SELECT [DateTime], SUM(RecvBytes) AS RecvBytes, SUM(XmitBytes) AS XmitBytes FROM ( ");
            returnSQL.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(componentSQL.ToString(), _filters));
            returnSQL.Append(" ) AS FlowStats ");
            returnSQL.Append(" GROUP BY [DateTime] ");
            returnSQL.Append(" ORDER BY [DateTime] ");
            
            return returnSQL.ToString();
        }

        /// <summary>
        /// Follows the same shape as the byte chart, but sums TotalPackets into both columns.
        /// </summary>
        protected override string GetTotalPacketsChartSQL()
        {
            StringBuilder componentSQL = new StringBuilder();
            StringBuilder returnSQL = new StringBuilder();

            componentSQL.Append(" SELECT StartTime AS DateTime, SUM(TotalPackets) AS RecvPackets, SUM(TotalPackets) AS XmitPackets ");
            componentSQL.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID.ToString()).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                componentSQL.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                            " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            componentSQL.Append(" WHERE ");
            componentSQL.Append(_filters.FilterSQL);
            componentSQL.Append(" GROUP BY StartTime ");

            returnSQL.Append(" SELECT [DateTime], SUM(RecvPackets) AS RecvPackets, SUM(XmitPackets) AS XmitPackets FROM ( ");            
            returnSQL.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(componentSQL.ToString(), _filters));
            returnSQL.Append(" ) AS FlowStats ");
            returnSQL.Append(" GROUP BY [DateTime] ");
            returnSQL.Append(" ORDER BY [DateTime] ");

            return returnSQL.ToString();
        }
        protected override string GetUniqueVisitorsChartSQL()
        {
            StringBuilder componentSQL = new StringBuilder();
            StringBuilder returnSQL = new StringBuilder();
            // Places StartTime into sample-sized slots by flooring the fraction of the day.
            // Example: with 15 sample minutes there are 96 slots a day, so 10:07 (0.4215 days)
            // gives floor(40.46) = 40, and 40/96 is 10:00.
            string periodClause = string.Format("CAST( (FLOOR( CAST(StartTime AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(_filters.Period));

            // Counts distinct source addresses in each slot, and the outer query adds these counts
            // across the summary pieces.
            componentSQL.Append(" SELECT COUNT(DISTINCT SourceIPSort) AS Visitors, ").Append(periodClause).Append(" AS DateTime ");
            componentSQL.Append(" FROM NetflowDetail_").Append(_filters.NetflowSource.NodeID.ToString()).Append(" ");
            if (_filters.RequiresCorrelationJoin)
            {
                componentSQL.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort " +
                            " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }
            componentSQL.Append(" WHERE ");
            componentSQL.Append(_filters.FilterSQL);
            componentSQL.Append(" GROUP BY ").Append(periodClause);

            returnSQL.Append(" SELECT [DateTime], SUM(Visitors) AS Visitors FROM ( ");
            returnSQL.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(componentSQL.ToString(), _filters));
            returnSQL.Append(" ) AS FlowStats ");
            returnSQL.Append(" GROUP BY [DateTime] ");
            returnSQL.Append(" ORDER BY [DateTime] ");

            return returnSQL.ToString();
        }
        #endregion
    }
}
