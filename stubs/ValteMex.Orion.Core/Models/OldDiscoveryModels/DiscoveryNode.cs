// Stand-in for the platform's discovered node (the maker's platform, not available).
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Common.Enums;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public class DiscoveryNode
    {
        public DiscoveryNode(int engineID, int profileID, Guid nodeID, string name, string primaryAddress)
        {
            EngineID = engineID;
            ProfileID = profileID;
            NodeID = nodeID;
            Name = name;
            PrimaryAddress = primaryAddress;
        }

        public int EngineID { get; }
        public int ProfileID { get; }
        public Guid NodeID { get; }
        public string Name { get; }
        public string PrimaryAddress { get; }
        public string OID { get; set; }
        public string SystemDescription { get; set; }
        public DiscoveryNodeStatus NodeStatus { get; set; }
        public DiscoveryNodeStatus InputStatus { get; set; }
        public DateTime TimeStamp { get; set; }
        public int NewInterfacesCount { get; set; }
        public int NewVolumesCount { get; set; }
        public int TotalInterfacesCount { get; set; }
        public int TotalVolumesCount { get; set; }
        public int? ManagedNodeId { get; set; }
        public string MachineType { get; set; }
        public string VendorType { get; set; }
        public string VendorIcon { get; set; }
        public bool InterfacesVolumesLoaded { get; set; }
        public List<DiscoveryInterface> Interfaces { get; } = new List<DiscoveryInterface>();
        public List<DiscoveryVolume> Volumes { get; } = new List<DiscoveryVolume>();
    }
}
