// Stand-in for the platform's discovered-interface row (the maker's platform, not available): rows of
// dbo.DiscoveredInterfaces (ProfileID, DiscoveredNodeID, InterfaceIndex, InterfaceType, InterfaceName, OperStatus,
// AdminStatus, IfName, PhysicalAddress, InterfaceAlias, IgnoredInterfaceID).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryNodePhysicalIfEntry : BaseEntry
    {
        public int IfID { get; private set; }
        public int Type { get; private set; }
        public string Description { get; private set; }
        public int OperatingStatus { get; private set; }
        public int InterfaceStatus { get; private set; }
        public string IfxName { get; private set; }
        public string PhysicalAddress { get; private set; }
        public string IfxAlias { get; private set; }

        /// <summary>The node's interfaces. Ignored ones only with includeIgnored or asNewNodes; unless asNewNodes, those
        /// already on the managed node are left out.</summary>
        public static ICollection<DiscoveryNodePhysicalIfEntry> GetIfsByNode(Guid nodeID, int profileID, int? managedNodeID, bool includeIgnored, bool asNewNodes)
        {
            return Load<DiscoveryNodePhysicalIfEntry>(@"
SELECT DI.InterfaceIndex, DI.InterfaceType, DI.InterfaceName, DI.OperStatus, DI.AdminStatus, DI.IfName, DI.PhysicalAddress, DI.InterfaceAlias
FROM dbo.DiscoveredInterfaces DI
WHERE DI.ProfileID = @ProfileID AND DI.DiscoveredNodeID = @NodeID
    AND (@IncludeIgnored = 1 OR @AsNew = 1 OR DI.IgnoredInterfaceID IS NULL)
    AND (@AsNew = 1 OR NOT EXISTS (SELECT 1 FROM dbo.Interfaces I WHERE I.NodeID = @ManagedNodeID AND I.PhysicalAddress = DI.PhysicalAddress
        AND I.InterfaceName = DI.InterfaceName AND I.InterfaceType = DI.InterfaceType))
ORDER BY DI.InterfaceIndex",
                new SqlParameter("@ProfileID", profileID), new SqlParameter("@NodeID", nodeID), new SqlParameter("@ManagedNodeID", (object)managedNodeID ?? DBNull.Value),
                new SqlParameter("@IncludeIgnored", includeIgnored), new SqlParameter("@AsNew", asNewNodes));
        }

        protected override void UpdateData(DataRow row)
        {
            IfID = row.Field<int>("InterfaceIndex");
            Type = row.Field<int>("InterfaceType");
            Description = row.Field<string>("InterfaceName");
            OperatingStatus = row.Field<int>("OperStatus");
            InterfaceStatus = row.Field<int>("AdminStatus");
            IfxName = row.Field<string>("IfName");
            PhysicalAddress = row.Field<string>("PhysicalAddress");
            IfxAlias = row.Field<string>("InterfaceAlias");
        }
    }
}
