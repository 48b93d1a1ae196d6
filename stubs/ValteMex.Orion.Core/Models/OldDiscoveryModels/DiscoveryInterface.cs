// Stand-in for the platform's discovered interface (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public class DiscoveryInterface
    {
        public DiscoveryInterface(int interfaceIndex, int interfaceType, string description, int operatingStatus, int interfaceStatus,
            string ifName, string physicalAddress, string alias)
        {
            InterfaceType = interfaceType;
            Description = description;
            OperatingStatus = operatingStatus;
            InterfaceStatus = interfaceStatus;
            IfName = ifName;
            PhysicalAddress = physicalAddress;
        }

        public int InterfaceType { get; }
        public string InterfaceTypeDescription { get; set; }
        public string Description { get; }
        public int OperatingStatus { get; }
        public int InterfaceStatus { get; }
        public string IfName { get; }
        public string PhysicalAddress { get; }
    }
}
