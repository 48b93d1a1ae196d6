/*
 * Builds SQL text fragments, not queries, for enclosing selects that compare discovered interfaces
 * with managed and ignored ones. When interfaces are not allowed, the count and managed-ID
 * fragments collapse to constant columns that keep the same column names. The count fragments use
 * a flag read once when the type is initialised, while the managed-ID fragment checks the feature
 * again on every read. Callers must supply the table aliases the fragments refer to and fill in
 * the {0} placeholder.
 */
using System;
using ValteMex.Orion.Core.Common;

namespace ValteMex.Orion.Core.Discovery
{
    /// <summary>
    /// Helper class for interface comparison in interface import section
    /// </summary>
    public static class DiscoveryInterfaceCompare
    {
        public static string IgnoredInterfacesCountForNode
        {
            get
            {
                return IgnoredInterfacesCountForNodeNewDiscovery;
            }
        }

        public static string IgnoredInterfacesCountForNodeNewDiscovery
        {
            get
            {
                // The cached flag is read here, so a change in the feature state is not seen by
                // this property after type initialisation.
                if (!_isInterfaceAllowed)
                {
                    return @"0 AS TotalInterfacesCount 
					";
                }
                // Counts the node's discovered interfaces that are not ignored. The enclosing
                // query must expose alias DN with NodeID and ProfileID.
                return "(SELECT COUNT(DiscoveredInterfaceID) FROM DiscoveredInterfaces DI WHERE DI.DiscoveredNodeID = DN.NodeID AND DI.ProfileID = DN.ProfileID AND DI.IgnoredInterfaceID IS NULL) AS TotalInterfacesCount";
            }
        }

        public static string SqlNewInterfacesCountForNode
        {
            get
            {
                return SqlNewInterfacesCountForNodeNewDiscovery;
            }
        }

        /// <summary>
        /// Implementation from interface comparison tuning
        /// </summary>        
        private static string SqlNewInterfacesCountForNodeNewDiscovery
        {
            get
            {
                if (!_isInterfaceAllowed)
                {
                    return @"0 AS NewInterfacesCount 
					";
                }

                // create two connected fulltext strings....
                // PhysicalAddress must be same in interfaces and discovered interfaces
                // InterfaceType must be same
                // IfName must be same OR must be empty

                string selectDI = @"
        SELECT RTRIM(LTRIM(PhysicalAddress + LTRIM(RTRIM(InterfaceName)) + CONVERT(nvarchar, InterfaceType) + CASE DI.IfName WHEN N'' THEN N'' ELSE IfName END)) 
        FROM Interfaces 
        WHERE (NodeID = Nodes.NodeID)
";

                // Builds one key per non-ignored discovered interface by joining trimmed address,
                // name, type and IfName, then counts keys not found among keys built from the
                // managed Interfaces of Nodes.NodeID. For example, address '00AA', name ' eth0 ',
                // type 6 and IfName '' give '00AAeth06'.
                string whereDI = string.Format(@"
(
 SELECT COUNT(DiscoveredInterfaceID) 
 FROM DiscoveredInterfaces DI 
 WHERE DI.IgnoredInterfaceID IS NULL 
   AND DI.ProfileID = DN.ProfileID 
   AND DI.DiscoveredNodeID = DN.NodeID 
   AND RTRIM(LTRIM(DI.PhysicalAddress + LTRIM(RTRIM(DI.InterfaceName)) + CONVERT(nvarchar, DI.InterfaceType) + DI.IfName)) NOT IN 
     (
        {0}
     )
) AS NewInterfacesCount
", selectDI);

                return whereDI;
            }

        }

        public static string SqlManagedInterfaceIdForDiscoveryInterface
        {
            get
            {
                if (!(new RemoteFeatureManager()).AllowInterfaces)
                {
                    // WHERE 1=2 returns no row, so the scalar subquery yields NULL under the
                    // expected column name.
                    return "(SELECT NULL AS InterfaceID WHERE 1=2) AS ManagedInterfaceID";
                }

                // The {0} placeholder must be formatted with the node ID expression. Names are
                // trimmed before comparison, and an empty discovered IfName matches any managed
                // IfName.
                return @"
(SELECT TOP 1 InterfaceID FROM Interfaces 
    WHERE Interfaces.NodeID = {0} AND
          Interfaces.PhysicalAddress = DI.PhysicalAddress AND
          LTRIM(RTRIM(Interfaces.InterfaceName)) = LTRIM(RTRIM(DI.InterfaceName)) AND
          Interfaces.InterfaceType = DI.InterfaceType AND
          ( LTRIM(RTRIM(Interfaces.IfName)) = LTRIM(RTRIM(DI.IfName)) OR DI.IfName = N'')
) AS ManagedInterfaceID
";
            }
        }

        public static string SqlIgnoredInterfaceWhere
        {
            get
            {
                // Matches an ignored-interface row exactly, including IfxName even when it is
                // empty.
                return "IgnoredNodeID = @IgnoredNodeID AND PhysicalAddress = @PhysicalAddress AND Description = @Description AND Type = @Type AND IfxName = @IfxName";
            }
        }

        public static string SqlDiscoveryInterfacesAddIgnored
        {
            get
            {
                // Binds the same parameters against discovered-interface columns, with an empty
                // @IfxName acting as a wildcard, like the interface update in DiscoveryIgnoredDAL.
                return "PhysicalAddress = @PhysicalAddress AND InterfaceName = @Description AND InterfaceType = @Type AND (IfName = @IfxName OR @IfxName = N'')";
            }
        }

        /// <summary>
        /// Indication if interfaces are allowed via feature manager
        /// </summary>
        public static bool _isInterfaceAllowed = (new RemoteFeatureManager()).AllowInterfaces;
    }
}
