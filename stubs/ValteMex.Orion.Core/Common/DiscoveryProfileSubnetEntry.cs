// Stand-in for the platform's subnet row of a discovery profile (the maker's platform, not available): rows of
// dbo.DiscoveryProfileSubnets (ProfileID, SubnetIP, SubnetMask, Selected). Only the old discovery path, whose members are obsolete, uses it.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileSubnetEntry : BaseEntry
    {
        public int ID { get; private set; }
        public int ProfileID { get; private set; }

        public static ICollection<DiscoveryProfileSubnetEntry> GetSubnetsByProfile(int profileID)
        {
            return Load<DiscoveryProfileSubnetEntry>("SELECT ID, ProfileID FROM dbo.DiscoveryProfileSubnets WHERE ProfileID = @ProfileID", new SqlParameter("@ProfileID", profileID));
        }

        public static int Insert(int profileID, string subnetIP, string subnetMask, bool selected)
        {
            return InsertIdentity("INSERT INTO dbo.DiscoveryProfileSubnets (ProfileID, SubnetIP, SubnetMask, Selected) VALUES (@ProfileID, @SubnetIP, @SubnetMask, @Selected)",
                new SqlParameter("@ProfileID", profileID), new SqlParameter("@SubnetIP", subnetIP), new SqlParameter("@SubnetMask", subnetMask), new SqlParameter("@Selected", selected));
        }

        public bool Delete()
        {
            return ExecuteNonQuery("DELETE FROM dbo.DiscoveryProfileSubnets WHERE ID = @ID", new[] { new SqlParameter("@ID", ID) }) > 0;
        }

        protected override void UpdateData(DataRow row)
        {
            ID = row.Field<int>("ID");
            ProfileID = row.Field<int>("ProfileID");
        }
    }
}
