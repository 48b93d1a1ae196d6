/*
 * Exposes one netflow interface to COM callers. Setting NetObjectID with a key that begins "NI:"
 * builds a FilterCollection from the key without its first character, then caches the Node and
 * Interface objects read from the base class. GetProperty tries row and common properties before
 * deferring to the cached Interface's own GetProperty. Name, Refresh and Title all use the cached
 * objects, so the key must be set first, and the finalizer releases them.
 */
using System;
using System.Text;
using ValteMex.Netflow.Reporting;
using ValteMex.Logging;
using OrionNPMWeb;
using System.Runtime.InteropServices;
using System.Reflection;
using System.EnterpriseServices;
using ADODB;

namespace NetflowCOMInterop
{
    [Guid("E35B67BC-505A-46a6-A283-733957DE90C6")]
    [ProgId("NetflowCOMInterop.NetflowInterface")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NetflowInterface : NetflowObject, _OrionNPMObject
    {
        /// <summary>
        /// Shared by all instances and used for key-parsing failures and debug messages about
        /// unknown properties.
        /// </summary>
        static Log myLog = new Log();

        // Netflow Interface Key is "NI:{interfaceID}" which is also keyInterfaceID, refer to ValteMex Orion WebHelpers
        // so that the caller can reference their object to obtain this object and create the appropriate
        // web links within the NetObject.Title...
        private string _netObjectKey = null;

        /// <summary>
        /// COM references cached when the key is set and held until the finalizer releases them.
        /// </summary>
        private OrionNPMWeb.Node _node;
        private OrionNPMWeb.Interface _interface;

        public NetflowInterface()
            : base()
        {
            try
            {
                // Reads logging settings from the assembly's path plus ".config". Any failure is
                // swallowed, so a missing or bad file does not stop COM creation, and this runs
                // for every instance.
                string assemblyFilename = Assembly.GetExecutingAssembly().Location;
                Log.Configure( assemblyFilename + ".config" );
            }
            catch (Exception)
            {
                // do not propagate this error
            }
        }

        /// <summary>
        /// Runs on the finalizer thread during garbage collection. The null checks cover instances
        /// whose key was never set or failed before these fields were filled.
        /// </summary>
        ~NetflowInterface()
        {
            if (_node != null)
                Marshal.ReleaseComObject(_node);
            if (_interface != null)
                Marshal.ReleaseComObject(_interface);
        }

        #region NetflowObject Members

        public string NetObjectID
        {
            get
            {
                return _netObjectKey;
            }

            set
            {
                if ( value.StartsWith("NI:") )
                {
                    _netObjectKey = value;
                    try
                    {
                        // For "NI:15" the filters receive "I:15". Any failure here, including from
                        // CheckForAccountLimitations, is logged and rethrown as an
                        // ArgumentException with the original as InnerException.
                        _filters = new FilterCollection(_netObjectKey.Substring(1));
                        _node = Node;
                        _interface = Interface;
                        CheckForAccountLimitations(_filters.NetflowSource);
                    }
                    catch ( Exception ex)
                    {
                        myLog.Error("Failure parsing NetflowInterface key: " + value, ex );
                        throw new ArgumentException("Failure parsing NetObject key.", ex);
                    }
                }
                else
                {
                    // Unlike failures after the prefix check, a wrong prefix is rejected without
                    // logging.
                    throw new ArgumentException("Cannot construct a NetflowInterface from a key that does not begin with \"NI:\".");
                }
            }
        }

        public override string ViewType
        {
            get
            {
                return "NetflowInterfaceDetails";
            }
        }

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

            // The last stage passes the full Property, suffix included, to the interface and
            // returns its answer unchanged. It needs _interface to be set, which only NetObjectID
            // does.
            propertyValue = _interface.GetProperty( Property, Cooked, HTML );
            if( !string.IsNullOrEmpty( propertyValue ) )
            {
                return propertyValue;
            }

            myLog.DebugFormat("Could not find property \"{0}\"", propertyName);
            return String.Empty;
        }

        /// <summary>
        /// Each chart SQL override throws, so no byte, packet or visitor chart query is produced
        /// for an interface.
        /// </summary>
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

        #endregion

        #region _OrionNPMObject Members

        public string DeviceType()
        {
            return "Netflow Interface";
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
                return _interface.Name;
            }
        }

        public string ObjectType
        {
            get {
                return "Netflow Interface";
            }
        }

        public string ParseMacro(ref string Macro)
        {
            // Copied from another ParseMacro, EXCEPT that this method takes a Macro RefInput parameter instead of
            // an input parameter.
            string inputString = (string)Macro.Clone();
            return ParseMacro(inputString);
        }

        public bool Refresh()
        {
            // The cast gives the null argument the ADODB Recordset type for the interface's
            // Refresh call.
            return _interface.Refresh((Recordset)null);
        }

        public bool SetupGauge(ref Gauge Gauge)
        {
            return false;
        }

        public string Title
        {
            get
            {
                StringBuilder title = new StringBuilder();

                // Built once from the node ID and inserted into both links.
                string menu = this.BuildObjectMenu(_node.NodeID);

                // The node link opens NetflowNodeDetails with "NN:" plus the node ID. The
                // interface link uses "NI:" plus the interface ID, and no filter clause is
                // appended after the period HTML.
                title.Append("<a ").Append(menu).Append(" href=\"/NetPerfMon/View.asp?View=NetflowNodeDetails&NetObject=NN:")
                    .Append(_node.NodeID).Append("\">")
                    .Append(_node.Name)
                    .Append("</a> - ");

                title.Append("<a ").Append(menu).Append("href=\"/NetPerfMon/View.asp?View=NetflowInterfaceDetails&NetObject=NI:")
                    .Append(_interface.InterfaceID).Append("\">")
                    .Append(Name)
                    .Append("</a>");

                title.Append(PeriodHTMLBuilder.BuildTimePeriodHTML(this));

                return title.ToString();
            }
        }

        #endregion

        #region NetObjectHandler Members

        /// <summary>
        /// Each Execute method replaces Report with a new report over the current filters.
        /// All-countries passes (true, true), alongside the direction-specific country reports.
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

        public void ExecuteTopDomainsSQL(int count)
        {
            Report = new TopDomainsReport(count, _filters);
        }

        public void ExecuteTopCountriesSQL(int count)
        {
            Report = new TopCountriesReport(count, _filters, true, true);
        }

        public void ExecuteTopIPAddressGroupsSQL(int count)
        {
            Report = new TopIPAddressGroupsReport(count, _filters);
        }

        #endregion
    }
}
