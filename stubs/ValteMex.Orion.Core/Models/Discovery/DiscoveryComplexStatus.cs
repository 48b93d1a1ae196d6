// Stand-in for the platform's discovery-profile status with its text (the maker's platform, not available).
namespace ValteMex.Orion.Core.Models.Discovery
{
    public class DiscoveryComplexStatus
    {
        public DiscoveryComplexStatus(ValteMex.Orion.Core.Models.Enums.DiscoveryStatus status, string description)
        {
            Status = status;
            Description = description;
        }

        public ValteMex.Orion.Core.Models.Enums.DiscoveryStatus Status { get; }
        public string Description { get; }
    }
}
