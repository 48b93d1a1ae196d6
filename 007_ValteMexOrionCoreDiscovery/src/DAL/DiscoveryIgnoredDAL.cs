/*
 * Recomputes which discovered nodes, volumes and interfaces of one discovery profile are linked to
 * ignore-list entries, and reads back the volumes and interfaces stored for a single discovered
 * node. UpdateIgnoreInformationForProfile runs three SQL updates in a fixed order, because the
 * volume and interface updates join on the DiscoveredNodes.IgnoredNodeID column that the node
 * update writes. Every update rewrites the link column for every row of the profile, so rows with
 * no match get NULL. The readers copy query rows into arrays and replace NULL text columns with
 * empty strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.DiscoveredObjects;

namespace ValteMex.Orion.Core.Discovery.DAL
{
    public static class DiscoveryIgnoredDAL
    {
        /// <summary>
        /// One row of GetDiscoveredVolumesForNode, filled from the query's columns by position.
        /// </summary>
        public class VolumeInfo
        {			
			public string VolumeDescription { get; set; }
			public int VolumeType { get; set; }
		}

		/// <summary>
		/// One row of GetDiscoveredInterfacesForNode; a NULL column arrives as an empty string or,
		/// for InterfaceType, as 0.
		/// </summary>
		public class InterfaceInfo
		{
			public string PhysicalAddress { get; set; }
			public string InterfaceName { get; set; }
			public string InterfaceTypeDescription { get; set; }
			public int InterfaceType { get; set; }
			public string IfName { get; set; }
		}

        /// <summary>
        /// Updates discovery ignored flag for all items in DB specified by profileID
        /// </summary>
        /// <param name="profileID">ID of profile</param>        
        public static void UpdateIgnoreInformationForProfile(int profileID)
        {
            // Nodes must go first: the next two updates join DiscoveredNodes.IgnoredNodeID, so
            // running them earlier would match against the links left by the previous run.
            UpdateIgnoreInformationForDiscoveredNodes(profileID);
            UpdateIgnoreInformationForDiscoveredVolumes(profileID);
            UpdateIgnoreInformationForDiscoveredInterfaces(profileID);
        }

		/// <summary>
		/// Updates discovery ignored flag for all nodes in DB specified by profileID
		/// </summary>
		/// <param name="profileId">ID of profile</param>
		private static void UpdateIgnoreInformationForDiscoveredNodes(int profileId)
		{
			string sql = @"
-- engine for this profile
DECLARE @engineForProfile AS INT
SET  @engineForProfile = (SELECT EngineID FROM dbo.DiscoveryProfiles WHERE ProfileID = @profileID)

IF @engineForProfile IS NULL
BEGIN
	RAISERROR('Engine for profile not found.', 15, 0)
	RETURN
END

-- let's get information about ignored addresses for profile
;WITH IgnoredIPs
AS
(
	SELECT DISTINCT
		ID, 
		IPAddress	
	FROM dbo.DiscoveryIgnoredNodes
	WHERE
		EngineID = @engineForProfile
)

-- let's update all nodes from profile - some will get null, some valid ignored ID
UPDATE NODES SET
	IgnoredNodeID = (SELECT TOP 1 ID FROM IgnoredIPs WHERE IPAddress = NODES.IPAddress)
FROM dbo.DiscoveredNodes AS NODES
WHERE 
	NODES.ProfileID = @profileID	
";
			using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
			{
				// One parameter serves both places @profileID appears in the batch.
				cmd.Parameters.AddWithValue("@profileID", profileId);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Updates discovery ignored flag for all Volumes in DB specified by profileID
		/// </summary>
		/// <param name="profileId">ID of profile</param>
		private static void UpdateIgnoreInformationForDiscoveredVolumes(int profileId)
		{
			// The CTE keeps only nodes linked to an ignored node that also has ignored volumes. A
			// volume gets the ID of an ignored volume whose node and description both match, and
			// NULL otherwise.
			string sql = @"
;WITH IgnoredVolumes 
AS
(
	-- this will return us list of discovered nodes which
	-- can contain ignored volumes and list of ignored volume
	-- if node contains no ignored volume, it is not included
	-- and that is good, because in such situation entire node must
	-- signalize ignored sub-items
	SELECT
		IGNOREDVOLUMES.ID,
		DISCNODES.NodeID,
		IGNOREDVOLUMES.Description
	FROM dbo.DiscoveredNodes AS DISCNODES
	INNER JOIN dbo.DiscoveryIgnoredVolumes AS IGNOREDVOLUMES
	ON
		DISCNODES.IgnoredNodeID = IGNOREDVOLUMES.IgnoredNodeID
	WHERE
		DISCNODES.ProfileID = @profileID		
)
UPDATE DISCVOLUMES
	SET IgnoredVolumeID = 
	(
		-- volume is ignored if there is some ignored volume for
		-- this volume, otherwise volume is not ignored or is ignored
		-- by entire node explicitly
		SELECT TOP 1 
			IgnoredVolumes.ID
		FROM IgnoredVolumes 
		WHERE 
			IgnoredVolumes.NodeID = DISCVOLUMES.DiscoveredNodeID
			AND IgnoredVolumes.Description = DISCVOLUMES.VolumeDescription
	)
FROM dbo.DiscoveredVolumes AS DISCVOLUMES
WHERE
	DISCVOLUMES.ProfileID = @profileID
";
			using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
			{
				cmd.Parameters.AddWithValue("@profileID", profileId);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}

		/// <summary>
		/// Updates discovery ignored flag for all Interfaces in DB specified by profileID
		/// </summary>
		/// <param name="profileId">ID of profile</param>
		private static void UpdateIgnoreInformationForDiscoveredInterfaces(int profileId)
		{
			// When interfaces are not allowed, the method returns without touching
			// IgnoredInterfaceID, so values from earlier runs stay as they are.
			if (!(new FeatureManager()).AllowInterfaces)
				return;

			// A match needs the same node, physical address, name/description and type. An empty
			// IfName on the discovered side matches any ignored IfxName; a non-empty one must be
			// equal. For example, a discovered eth0 with IfName '' matches an ignored entry whose
			// IfxName is 'Gi0/1'.
			string sql = @"
;WITH IgnoredInterfaces
AS
(
	-- this will return us list of discovered nodes which
	-- can contain ignored interfaces and list of ignored interfaces
	-- if node contains no ignored interface, it is not included
	-- and that is good, because in such situation entire node must
	-- signalize ignored sub-items
	SELECT
		IGNOREDINTERFACES.ID,
		DISCNODES.NodeID,
		IGNOREDINTERFACES.PhysicalAddress,
		IGNOREDINTERFACES.Description,
		IGNOREDINTERFACES.Type,
		IGNOREDINTERFACES.IfxName
	FROM dbo.DiscoveredNodes AS DISCNODES
	INNER JOIN dbo.DiscoveryIgnoredInterfaces AS IGNOREDINTERFACES
	ON
		DISCNODES.IgnoredNodeID = IGNOREDINTERFACES.IgnoredNodeID
	WHERE
		DISCNODES.ProfileID = @profileID		
)
UPDATE DISCINTERFACES
	SET IgnoredInterfaceID = 
	(
		-- interface is ignored if there is some ignored interface for
		-- this interface, otherwise interface is not ignored or is ignored
		-- by entire node explicitly
		SELECT TOP 1 
			IgnoredInterfaces.ID
		FROM IgnoredInterfaces
		WHERE 
			IgnoredInterfaces.NodeID = DISCINTERFACES.DiscoveredNodeID
			AND IgnoredInterfaces.PhysicalAddress = DISCINTERFACES.PhysicalAddress
			AND IgnoredInterfaces.Description = DISCINTERFACES.InterfaceName
			AND IgnoredInterfaces.Type = DISCINTERFACES.InterfaceType
			AND (IgnoredInterfaces.IfxName = DISCINTERFACES.IfName OR DISCINTERFACES.IfName = N'')
	)
FROM dbo.DiscoveredInterfaces AS DISCINTERFACES
WHERE
	DISCINTERFACES.ProfileID = @profileID
";
			using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
			{
				cmd.Parameters.AddWithValue("@profileID", profileId);
				SqlHelper.ExecuteNonQuery(cmd);
			}
		}
        
        /// <summary>
        /// Rows are filtered by both the node's ProfileID and its NodeID. VolumeType is read with
        /// Field&lt;int&gt;, so a NULL in that column throws, unlike the interface reader.
        /// </summary>
        public static IEnumerable<VolumeInfo> GetDiscoveredVolumesForNode(DiscoveredNode node)
        {
            const string sql = @"
SELECT 
    VolumeDescription,
    VolumeType
FROM dbo.DiscoveredVolumes
WHERE
    ProfileID = @profile AND
    DiscoveredNodeID = @node";
                        
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.AddWithValue("@profile", node.ProfileID);
                cmd.Parameters.AddWithValue("@node", node.NodeID);
                
                DataTable records = SqlHelper.ExecuteDataTable(cmd);
                
                // Column indexes follow the SELECT order. ToArray builds the result before the
                // command is disposed, so callers get a fixed array.
                var volumes = records.Rows.Cast<DataRow>().Select(row => new VolumeInfo()
                {
                    VolumeDescription = ReadItem(row, 0, string.Empty),
                    VolumeType = row.Field<int>(1),
                }).ToArray();

                return volumes;
            }
        }

		public static IEnumerable<InterfaceInfo> GetDiscoveredInterfacesForNode(DiscoveredNode node)
		{
			const string sql = @"
SELECT 
    PhysicalAddress,
    InterfaceName,
    InterfaceTypeDescription,
    InterfaceType,
    IfName
FROM dbo.DiscoveredInterfaces
WHERE
    ProfileID = @profile AND
    DiscoveredNodeID = @node";

			using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
			{
				cmd.Parameters.AddWithValue("@profile", node.ProfileID);
				cmd.Parameters.AddWithValue("@node", node.NodeID);

				DataTable records = SqlHelper.ExecuteDataTable(cmd);

				// A NULL InterfaceType becomes 0, and the text columns fall back to empty strings
				// through ReadItem.
				var interfaces = records.Rows.Cast<DataRow>().Select(row => new InterfaceInfo()
				{
					PhysicalAddress = ReadItem(row, 0, string.Empty),
					InterfaceName = ReadItem(row, 1, string.Empty),
					InterfaceTypeDescription = ReadItem(row, 2, string.Empty),
					InterfaceType = row.Field<int?>(3) ?? 0,
					IfName = ReadItem(row, 4, string.Empty)
				}).ToArray();

				return interfaces;
			}
		}

		/// <summary>
		/// Read item from row and cast if to requested type (if such item does not exist it returns defaultValue).
		/// </summary>
		/// <typeparam name="T">type of item we want to cast node row to</typeparam>
		/// <param name="row">instance of row to be read</param>
		/// <param name="columnIndex">index of column (in records)</param>
		/// <param name="defaultValue">default value for item, if item is not present in row</param>
		/// <returns>row item casted to requested type</returns>
		private static T ReadItem<T>(DataRow row, int columnIndex, T defaultValue) 
			where T : class
		{
			// For a reference type, Field<T> gives null for a DBNull value, and the ?? turns that
			// into defaultValue.
			T value = row.Field<T>(columnIndex);
			return value ?? defaultValue;
		}
    }
}
