// Stand-in for the platform's discovered volume (the maker's platform, not available).
using ValteMex.Common.Snmp;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public class DiscoveryVolume
    {
        public DiscoveryVolume(int volumeIndex, VolumeType volumeType, string description, int volumeStatus)
        {
            VolumeType = volumeType;
            Description = description;
            VolumeStatus = volumeStatus;
        }

        public VolumeType VolumeType { get; }
        public string Description { get; }
        public int VolumeStatus { get; }
    }
}
