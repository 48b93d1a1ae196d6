// Stand-in for the platform's result of one discovery profile (the maker's platform, not available).
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public class DiscoveryResult
    {
        public DiscoveryResult(int profileID)
        {
            ProfileID = profileID;
        }

        public int ProfileID { get; }
        public int EngineId { get; set; }
        public List<DiscoveryNode> DiscoveryNodes { get; } = new List<DiscoveryNode>();
        public List<DiscoveryPluginResultBase> PluginResults { get; } = new List<DiscoveryPluginResultBase>();
    }
}
