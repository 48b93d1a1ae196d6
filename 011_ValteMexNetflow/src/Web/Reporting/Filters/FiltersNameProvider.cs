/*
 * Implements IFiltersNameProvider by forwarding each lookup to a static method of a DAL class:
 * applications, countries, hosts, IP groups, protocols, types of service, autonomous systems,
 * nodes and interfaces. The class keeps no state of its own, so its results are whatever the DAL
 * returns. The shared Instance is the object FiltersHelper passes into every filter collection and
 * parse call.
 */
using System;
using System.Net;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Web.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.Reporting.DAL;

namespace ValteMex.Netflow.Web.Reporting.Filters
{
    public class FiltersNameProvider : IFiltersNameProvider
    {
        public string GetApplicationName(String appID)
        {
            return ApplicationsDAL.GetApplicationName(appID);
        }

        public string GetCountryName(string countryCode)
        {
            return CountriesDAL.GetCountryName(countryCode);
        }

        public string GetHostname(string ipSort)
        {
            return HostsDAL.GetHostname(ipSort);
        }

        /// <summary>
        /// Try pattern: both the returned flag and ipAddr come straight from HostsDAL.
        /// </summary>
        public bool TryGetIPAddress(string hostname, out IPAddress ipAddr)
        {
            return HostsDAL.TryGetIPAddress(hostname, out ipAddr);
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

        /// <summary>
        /// The DAL method behind this lookup is named GetAsName.
        /// </summary>
        public string GetAutonomousSystemName(int asID)
        {
            return AutonomousSystemDAL.GetAsName(asID);
        }

        public string LookupNodeName(long NodeID)
        {
            return LookupFunctionsDAL.LookupNodeName(NodeID);
        }

        public string LookupInterfaceName(long interfaceID)
        {
            return LookupFunctionsDAL.LookupInterfaceName(interfaceID);
        }

        /// <summary>
        /// Resolves the owning node of an interface rather than a name.
        /// </summary>
        public long LookupNodeIDFromInterfaceID(long interfaceID)
        {
            return LookupFunctionsDAL.LookupNodeIDFromInterfaceID(interfaceID);
        }

        /// <summary>
        /// Single shared instance, created when the type is first initialized.
        /// </summary>
        public static FiltersNameProvider Instance = new FiltersNameProvider();
    }
}
