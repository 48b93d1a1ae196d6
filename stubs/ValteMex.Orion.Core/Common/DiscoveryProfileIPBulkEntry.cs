// Stand-in for the platform's address-list row of a discovery profile (the maker's platform, not available): rows of
// dbo.DiscoveryProfileIPBulk (ProfileID, IPAddress). Only the old discovery path, whose members are obsolete, uses it.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileIPBulkEntry : BaseEntry
    {
        public int ID { get; private set; }
        public int ProfileID { get; private set; }

        public static ICollection<DiscoveryProfileIPBulkEntry> GetIPBulkByProfile(int profileID)
        {
            return Load<DiscoveryProfileIPBulkEntry>("SELECT ID, ProfileID FROM dbo.DiscoveryProfileIPBulk WHERE ProfileID = @ProfileID", new SqlParameter("@ProfileID", profileID));
        }

        public static int Insert(int profileID, string ipAddress)
        {
            return InsertIdentity("INSERT INTO dbo.DiscoveryProfileIPBulk (ProfileID, IPAddress) VALUES (@ProfileID, @IPAddress)",
                new SqlParameter("@ProfileID", profileID), new SqlParameter("@IPAddress", ipAddress));
        }

        public bool Delete()
        {
            return ExecuteNonQuery("DELETE FROM dbo.DiscoveryProfileIPBulk WHERE ID = @ID", new[] { new SqlParameter("@ID", ID) }) > 0;
        }

        protected override void UpdateData(DataRow row)
        {
            ID = row.Field<int>("ID");
            ProfileID = row.Field<int>("ProfileID");
        }
    }
}
