// Stand-in for the platform's subnet of a discovery profile (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public class Subnet
    {
        public string SubnetIP { get; set; }
        public string SubnetMask { get; set; }
        public bool Selected { get; set; }
    }
}
