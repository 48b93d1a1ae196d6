/*
 * Implements the filter name provider by forwarding each lookup, unchanged except for parsing the
 * hostname key, to a static data-access method. Six of those classes are bound through aliases to
 * the assembly referenced as ValteMexNetflow; IPGroupsDAL and AutonomousSystemDAL are resolved
 * through the plain ReportingDAL namespace. The class holds no state, and a shared instance is
 * exposed as a static field.
 */
extern alias ValteMexNetflow;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ApplicationsDAL = ValteMexNetflow::ValteMex.Netflow.Reporting.ReportingDAL.ApplicationsDAL;
using CountriesDAL = ValteMexNetflow::ValteMex.Netflow.Reporting.ReportingDAL.CountriesDAL;
using HostsDAL = ValteMexNetflow::ValteMex.Netflow.Reporting.ReportingDAL.HostsDAL;
using ProtocolsDAL = ValteMexNetflow::ValteMex.Netflow.Reporting.ReportingDAL.ProtocolsDAL;
using TypesOfServiceDAL = ValteMexNetflow::ValteMex.Netflow.Reporting.ReportingDAL.TypesOfServiceDAL;
using LookupFunctionsDAL = ValteMexNetflow::ValteMex.Netflow.Reporting.LookupFunctionsDAL;

namespace ValteMex.Netflow.Reporting.Filters
{
    public class FiltersNameProvider : IFiltersNameProvider
    {
        /// <summary>
        /// Public and not readonly, so any caller can replace the shared instance.
        /// </summary>
        public static FiltersNameProvider Instance = new FiltersNameProvider();

        #region IFiltersNameProvider Members

        public string GetApplicationName(string appID)
        {
            return ApplicationsDAL.GetApplicationName(appID);
        }

        public string GetCountryName(string countryCode)
        {
            return CountriesDAL.GetCountryName(countryCode);
        }

        /// <summary>
        /// The sortable IP key arrives as text and is parsed with long.Parse, which throws on null,
        /// non-numeric or out-of-range input.
        /// </summary>
        public string GetHostname(string ipSort)
        {
            return HostsDAL.GetHostname(long.Parse(ipSort));
        }

        public string GetIPAddressGroupName(int groupID)
        {
            return IPGroupsDAL.GetIPAddressGroupName(groupID);
        }

        public string GetProtocolName(int protocol)
        {
            return ProtocolsDAL.GetProtocolName(protocol);
        }

        public string GetTypeOfServiceName(int tosID)
        {
            return TypesOfServiceDAL.GetTypeOfServiceName(tosID);
        }

        public string GetAutonomousSystemName(int asID)
        {
            return AutonomousSystemDAL.GetAutonomousSystemName(asID);
        }

        /// <summary>
        /// Node and interface lookups take 64-bit IDs, while group, protocol, service and system
        /// lookups take int.
        /// </summary>
        public string LookupNodeName(long NodeID)
        {
            return LookupFunctionsDAL.LookupNodeName(NodeID);
        }

        public string LookupInterfaceName(long interfaceID)
        {
            return LookupFunctionsDAL.LookupInterfaceName(interfaceID);
        }

        public long LookupNodeIDFromInterfaceID(long interfaceID)
        {
            return LookupFunctionsDAL.LookupNodeIDFromInterfaceID(interfaceID);
        }

        #endregion
    }
}
