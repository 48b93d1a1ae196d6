/*
 * Exposes a monitored node to COM clients as a Netflow object and passes what it cannot answer
 * itself to the node's own COM object. Setting NetObjectID from an "NN:" key builds the filters
 * and caches that node object in _node. Name, Title, Refresh and the last stage of GetProperty all
 * rely on _node, so the key must be set before they are used. The finalizer releases the cached
 * node. The chart SQL overrides throw, while the Execute methods build top-N reports over the
 * node's filters, including domains, countries in both directions and IP address groups.
 */
namespace NetflowCOMInterop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using ValteMex.Logging;
    using Net = ValteMex.Netflow.Reporting;

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("0BFD2FA2-E8A6-4a4f-9357-CD586062B462")]
    [ProgId("NetflowCOMInterop.NetflowNode")]
    public class NetflowNode : NetflowObject, OrionNPMWeb._OrionNPMObject
    {
        /// <summary>
        /// Shared by all instances; the constructor points the logging library at this assembly's
        /// config file.
        /// </summary>
        private static Log myLog = new Log();

        private string _netObjectKey;
        private OrionNPMWeb.Node _node;

        /// <summary>
        /// Loads logging settings from the assembly's path with ".config" appended. Any exception
        /// from that is swallowed, so creating the object does not fail because of logging setup.
        /// </summary>
        public NetflowNode()
            : base()
        {
            try
            {
                string assemblyFilename = System.Reflection.Assembly.GetExecutingAssembly().Location;
                Log.Configure(assemblyFilename + ".config");
            }
            catch (Exception)
            {
                // logging configuration is optional
            }
        }

        /// <summary>
        /// Releases the COM reference cached by the NetObjectID setter when the object is
        /// finalized, which happens on the finalizer thread at a time the garbage collector
        /// chooses.
        /// </summary>
        ~NetflowNode()
        {
            // release handles
            if (_node != null)
                Marshal.ReleaseComObject(_node);
        }

        #region OrionNPMWeb._OrionNPObject Members

        public string NetObjectID
        {
            get { return _netObjectKey; }
            set
            {
                // Keys not beginning with "NN:" are rejected with ArgumentException before
                // anything is stored.
                if (value.StartsWith("NN:"))
                {
                    _netObjectKey = value;
                    try
                    {
                        // Steps run in this order: the filters are built from the key minus its
                        // first character, the node object is cached from the inherited Node
                        // property, and the account check then runs on the filters' NetflowSource.
                        _filters = new Net.FilterCollection(_netObjectKey.Substring(1));
                        _node = this.Node;
                        CheckForAccountLimitations((_filters.NetflowSource));
                    }
                    catch (Exception ex)
                    {
                        // Any failure is logged and rethrown as ArgumentException with the
                        // original as its inner exception; _netObjectKey has already been set by
                        // then.
                        myLog.Error("Failure parsing NetflowNode key: " + value, ex);
                        throw new ArgumentException("Failure parsing NetObject key.", ex);
                    }
                }
                else
                {
                    throw new ArgumentException("Cannot construct a NetflowNode from a key that does not begin with \"NN:\".");
                }
            }
        }

        public override string ViewType
        {
            get
            {
                return "NetflowNodeDetails";
            }
        }
        #endregion
        #region Implementation of OrionNPMObject
        /// <summary>
        /// Follows the same row-then-common lookup as NetflowDomain. The final fallback hands the
        /// whole original Property string, " as " suffix included, to the node's own GetProperty
        /// and returns its answer without MacroParser formatting. _node is assigned only by
        /// NetObjectID, so that must be set first.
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
            

            // try from $NetflowNode fields
            string propValue = GetRowProperty(propName);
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

            // try from OrionNPMWeb._Node object
            propValue = _node.GetProperty(Property, Cooked, HTML);
            if (!string.IsNullOrEmpty(propValue))
            {
                return propValue;
            }
            
            // Reached only when all three sources return null or empty text.
            myLog.DebugFormat("Could not find property \"{0}\"", propName);
            return string.Empty;
        }

        #region IsqlCharting Extended Members
        /// <summary>
        /// The byte, packet and visitor chart SQL overrides all throw, so any caller asking a
        /// NetflowNode for these chart queries gets an exception.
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

        public string DeviceType()
        {
            return "Netflow Node";
        }
    
        public string Key
        {
            get { return _netObjectKey; }
        }
        
        /// <summary>
        /// Name, Refresh and Title read _node and therefore need NetObjectID to have been set.
        /// </summary>
        public string Name
        {
            get { return _node.Name; }
        }
        
        public string ObjectType
        {
            get { return "Netflow Node"; }
        }
        
        public string ParseMacro(ref string Macro)
        {
            // We don't want to change the original string, so work from a copy instead
            string tempMacro = (string)Macro.Clone();

            return ParseMacro(tempMacro);
        }

        public bool Refresh()
        {
            // Forwards to the node object with a null argument and returns its result.
            return _node.Refresh(null);
        }

        public bool SetupGauge(ref OrionNPMWeb.Gauge Gauge)
        {
            // no custom gauges
            return false;
        }

        /// <summary>
        /// Builds a link to the node-details view keyed "NN:&lt;NodeID&gt;", with the attributes
        /// from BuildObjectMenu placed inside the anchor tag, then appends the time-period HTML.
        /// Unlike NetflowDomain, it adds no filter description.
        /// </summary>
        public string Title
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                string menuStr = BuildObjectMenu(_node.NodeID);
                sb.Append("<a ").Append(menuStr).Append(" href=\"/NetPerfMon/View.asp?View=NetflowNodeDetails&NetObject=NN:").Append(_node.NodeID).Append("\">").Append(Name).Append("</a>");
                sb.Append(PeriodHTMLBuilder.BuildTimePeriodHTML(this));
                return sb.ToString();
            }
        }
        #endregion

        #region IsqlCharting Extended Members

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

        /// <summary>
        /// Beyond the mapping shared with NetflowDomain, nodes also offer top domains, countries in
        /// both directions and IP address groups.
        /// </summary>
        public void ExecuteTopDomainsSQL(int count)
        {
            Report = new Net.TopDomainsReport(count, _filters);
        }

        public void ExecuteTopCountriesSQL(int count)
        {
            Report = new Net.TopCountriesReport(count, _filters, true /*ShowInbound*/, true /*ShowOutbound*/);
        }

        public void ExecuteTopIPAddressGroupsSQL(int count)
        {
            Report = new Net.TopIPAddressGroupsReport(count, _filters);
        }

        #endregion

    }
}
