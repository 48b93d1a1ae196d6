// Stand-in for the platform's option row of a discovery profile (the maker's platform, not available): rows of
// dbo.DiscoveryProfileOptions (ProfileID, OptionID). Only the old discovery path, whose members are obsolete, uses it.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Core.Models.Enums;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileOptionEntry : BaseEntry
    {
        public int ID { get; private set; }
        public int ProfileID { get; private set; }

        public static ICollection<DiscoveryProfileOptionEntry> GetDiscoveryOptionsByProfile(int profileID)
        {
            return Load<DiscoveryProfileOptionEntry>("SELECT ID, ProfileID FROM dbo.DiscoveryProfileOptions WHERE ProfileID = @ProfileID", new SqlParameter("@ProfileID", profileID));
        }

        public static int Insert(int profileID, DiscoveryProfileOption option)
        {
            return InsertIdentity("INSERT INTO dbo.DiscoveryProfileOptions (ProfileID, OptionID) VALUES (@ProfileID, @OptionID)",
                new SqlParameter("@ProfileID", profileID), new SqlParameter("@OptionID", (int)option));
        }

        public bool Delete()
        {
            return ExecuteNonQuery("DELETE FROM dbo.DiscoveryProfileOptions WHERE ID = @ID", new[] { new SqlParameter("@ID", ID) }) > 0;
        }

        protected override void UpdateData(DataRow row)
        {
            ID = row.Field<int>("ID");
            ProfileID = row.Field<int>("ProfileID");
        }
    }
}
