// Stand-in for the platform's address range of a discovery profile (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public class IPAddressRange
    {
        public string RangeBegin { get; set; }
        public string RangeEnd { get; set; }
    }
}
