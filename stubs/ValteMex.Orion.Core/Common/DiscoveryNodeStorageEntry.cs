// Stand-in for the platform's discovered-volume row (the maker's platform, not available): rows of
// dbo.DiscoveredVolumes (ProfileID, DiscoveredNodeID, VolumeIndex, VolumeType, VolumeDescription, VolumeStatus,
// IgnoredVolumeID).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryNodeStorageEntry : BaseEntry
    {
        public int StorageID { get; private set; }
        public int Type { get; private set; }
        public string Description { get; private set; }
        public int VolumeStatus { get; private set; }

        /// <summary>The node's volumes. Ignored ones only with includeIgnored or asNewNodes; unless asNewNodes, those
        /// already on the managed node are left out.</summary>
        public static ICollection<DiscoveryNodeStorageEntry> GetStorageByNode(Guid nodeID, int profileID, int? managedNodeID, bool includeIgnored, bool asNewNodes)
        {
            return Load<DiscoveryNodeStorageEntry>(@"
SELECT DV.VolumeIndex, DV.VolumeType, DV.VolumeDescription, DV.VolumeStatus
FROM dbo.DiscoveredVolumes DV
WHERE DV.ProfileID = @ProfileID AND DV.DiscoveredNodeID = @NodeID
    AND (@IncludeIgnored = 1 OR @AsNew = 1 OR DV.IgnoredVolumeID IS NULL)
    AND (@AsNew = 1 OR NOT EXISTS (SELECT 1 FROM dbo.Volumes V WHERE V.NodeID = @ManagedNodeID AND V.VolumeDescription = DV.VolumeDescription))
ORDER BY DV.VolumeIndex",
                new SqlParameter("@ProfileID", profileID), new SqlParameter("@NodeID", nodeID), new SqlParameter("@ManagedNodeID", (object)managedNodeID ?? DBNull.Value),
                new SqlParameter("@IncludeIgnored", includeIgnored), new SqlParameter("@AsNew", asNewNodes));
        }

        protected override void UpdateData(DataRow row)
        {
            StorageID = row.Field<int>("VolumeIndex");
            Type = row.Field<int>("VolumeType");
            Description = row.Field<string>("VolumeDescription");
            VolumeStatus = row.Field<int>("VolumeStatus");
        }
    }
}
