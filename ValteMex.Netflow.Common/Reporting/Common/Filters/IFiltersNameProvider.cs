/*
 * Name lookups the filters call from GetName to turn stored ids into display text, plus the lookup
 * from an interface to its node.
 */
namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>Display names for the ids of the filters.</summary>
    public interface IFiltersNameProvider
    {
        string GetApplicationName(string appID);
        string GetCountryName(string countryCode);
        string GetHostname(string ipSort);
        string GetIPAddressGroupName(int groupID);
        string GetProtocolName(int protocol);
        string GetTypeOfServiceName(int tosID);
        string GetAutonomousSystemName(int asID);
        string LookupNodeName(long NodeID);
        string LookupInterfaceName(long interfaceID);
        /// <summary>
        /// InterfaceFilter.NodeID goes through this to find the node that owns its interface.
        /// </summary>
        long LookupNodeIDFromInterfaceID(long interfaceID);
    }
}
