// Stand-in for the platform's discovered-node row (the maker's platform, not available): rows of dbo.DiscoveredNodes
// (ProfileID, NodeID, Name, IPAddress, OID, SysDescription, NodeStatus, TimeStamp, ManagedNodeID, MachineType, Vendor,
// VendorIcon) with their profile's engine and the counts of their interfaces and volumes that are not ignored, in
// total and not yet on the managed node.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Core.Common.Enums;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryNodeEntry : BaseEntry
    {
        /// <summary>The number of nodes a "top X" query returns.</summary>
        public const int TopX = 1000;

        private const string Sql = @"
SELECT TOP (@Top) DN.ProfileID, DP.EngineID, DN.NodeID, DN.Name, DN.IPAddress, DN.OID, DN.SysDescription, DN.NodeStatus, DN.TimeStamp,
    DN.ManagedNodeID, DN.MachineType, DN.Vendor, DN.VendorIcon,
    (SELECT COUNT(*) FROM dbo.DiscoveredInterfaces DI WHERE DI.ProfileID = DN.ProfileID AND DI.DiscoveredNodeID = DN.NodeID AND DI.IgnoredInterfaceID IS NULL) AS TotalInterfacesCount,
    (SELECT COUNT(*) FROM dbo.DiscoveredInterfaces DI WHERE DI.ProfileID = DN.ProfileID AND DI.DiscoveredNodeID = DN.NodeID AND DI.IgnoredInterfaceID IS NULL
        AND NOT EXISTS (SELECT 1 FROM dbo.Interfaces I WHERE I.NodeID = DN.ManagedNodeID AND I.PhysicalAddress = DI.PhysicalAddress
            AND I.InterfaceName = DI.InterfaceName AND I.InterfaceType = DI.InterfaceType)) AS NewInterfacesCount,
    (SELECT COUNT(*) FROM dbo.DiscoveredVolumes DV WHERE DV.ProfileID = DN.ProfileID AND DV.DiscoveredNodeID = DN.NodeID AND DV.IgnoredVolumeID IS NULL) AS TotalVolumesCount,
    (SELECT COUNT(*) FROM dbo.DiscoveredVolumes DV WHERE DV.ProfileID = DN.ProfileID AND DV.DiscoveredNodeID = DN.NodeID AND DV.IgnoredVolumeID IS NULL
        AND NOT EXISTS (SELECT 1 FROM dbo.Volumes V WHERE V.NodeID = DN.ManagedNodeID AND V.VolumeDescription = DV.VolumeDescription)) AS NewVolumesCount
FROM dbo.DiscoveredNodes DN
INNER JOIN dbo.DiscoveryProfiles DP ON DP.ProfileID = DN.ProfileID
WHERE (@Status = 0 OR (DN.NodeStatus & @Status) <> 0) AND (@FilterType = 0 OR DN.ProfileID = @Filter)
ORDER BY DN.ProfileID, DN.IPAddress";

        public int ProfileID { get; private set; }
        public int EngineID { get; private set; }
        public Guid NodeID { get; private set; }
        public string Name { get; private set; }
        public string PrimaryAddress { get; private set; }
        public string SNMPOidString { get; private set; }
        public string SNMPDescription { get; private set; }
        public DiscoveryNodeStatus NodeStatus { get; private set; }
        public DateTime TimeStampDateTime { get; private set; }
        public int? ManagedNodeID { get; private set; }
        public string MachineType { get; private set; }
        public string Vendor { get; private set; }
        public string VendorIcon { get; private set; }
        public int TotalInterfacesCount { get; private set; }
        public int NewInterfacesCount { get; private set; }
        public int TotalVolumesCount { get; private set; }
        public int NewVolumesCount { get; private set; }

        /// <summary>Nodes in any of the states (all for None), of one profile for the Profile filter; with selectOnlyTopX
        /// at most TopX of them, and thereIsMoreNodes tells whether more were left out.</summary>
        public static ICollection<DiscoveryNodeEntry> GetNodesByStatus(DiscoveryNodeStatus status, DiscoveryResultsFilterType filterType, object filterValue,
            bool selectOnlyTopX, out bool thereIsMoreNodes)
        {
            List<DiscoveryNodeEntry> nodes = Load<DiscoveryNodeEntry>(Sql,
                new SqlParameter("@Top", selectOnlyTopX ? TopX + 1 : int.MaxValue), new SqlParameter("@Status", (int)status),
                new SqlParameter("@FilterType", (int)filterType), new SqlParameter("@Filter", filterValue ?? DBNull.Value));
            thereIsMoreNodes = selectOnlyTopX && nodes.Count > TopX;
            if (thereIsMoreNodes)
                nodes.RemoveAt(TopX);
            return nodes;
        }

        protected override void UpdateData(DataRow row)
        {
            ProfileID = row.Field<int>("ProfileID");
            EngineID = row.Field<int>("EngineID");
            NodeID = row.Field<Guid>("NodeID");
            Name = row.Field<string>("Name");
            PrimaryAddress = row.Field<string>("IPAddress");
            SNMPOidString = row.Field<string>("OID");
            SNMPDescription = row.Field<string>("SysDescription");
            NodeStatus = (DiscoveryNodeStatus)row.Field<int>("NodeStatus");
            TimeStampDateTime = row.Field<DateTime>("TimeStamp");
            ManagedNodeID = row.Field<int?>("ManagedNodeID");
            MachineType = row.Field<string>("MachineType");
            Vendor = row.Field<string>("Vendor");
            VendorIcon = row.Field<string>("VendorIcon");
            TotalInterfacesCount = row.Field<int>("TotalInterfacesCount");
            NewInterfacesCount = row.Field<int>("NewInterfacesCount");
            TotalVolumesCount = row.Field<int>("TotalVolumesCount");
            NewVolumesCount = row.Field<int>("NewVolumesCount");
        }
    }
}
