// Stand-in for the platform's address-range row of a discovery profile (the maker's platform, not available): rows of
// dbo.DiscoveryProfileSearchRanges (IPFrom, IPTo, ProfileID). Only the old discovery path, whose members are obsolete, uses it.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileSearchRangeEntry : BaseEntry
    {
        public int ID { get; private set; }
        public int ProfileID { get; private set; }

        public static ICollection<DiscoveryProfileSearchRangeEntry> GetSearchRangesByProfile(int profileID)
        {
            return Load<DiscoveryProfileSearchRangeEntry>("SELECT ID, ProfileID FROM dbo.DiscoveryProfileSearchRanges WHERE ProfileID = @ProfileID", new SqlParameter("@ProfileID", profileID));
        }

        public static int Insert(string ipFrom, string ipTo, int profileID)
        {
            return InsertIdentity("INSERT INTO dbo.DiscoveryProfileSearchRanges (IPFrom, IPTo, ProfileID) VALUES (@IPFrom, @IPTo, @ProfileID)",
                new SqlParameter("@IPFrom", ipFrom), new SqlParameter("@IPTo", ipTo), new SqlParameter("@ProfileID", profileID));
        }

        public bool Delete()
        {
            return ExecuteNonQuery("DELETE FROM dbo.DiscoveryProfileSearchRanges WHERE ID = @ID", new[] { new SqlParameter("@ID", ID) }) > 0;
        }

        protected override void UpdateData(DataRow row)
        {
            ID = row.Field<int>("ID");
            ProfileID = row.Field<int>("ProfileID");
        }
    }
}
