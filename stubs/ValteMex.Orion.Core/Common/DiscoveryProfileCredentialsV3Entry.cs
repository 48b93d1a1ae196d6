// Stand-in for the platform's SNMPv3 credential link row of a discovery profile (the maker's platform, not available): rows of
// dbo.DiscoveryProfileCredentialsV3 (ProfileID, CredentialID, Selected, OrderID). Only the old discovery path, whose members are obsolete, uses it.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Common
{
    public class DiscoveryProfileCredentialsV3Entry : BaseEntry
    {
        public int ID { get; private set; }
        public int ProfileID { get; private set; }

        public static ICollection<DiscoveryProfileCredentialsV3Entry> GetCredentialsByProfile(int profileID)
        {
            return Load<DiscoveryProfileCredentialsV3Entry>("SELECT ID, ProfileID FROM dbo.DiscoveryProfileCredentialsV3 WHERE ProfileID = @ProfileID", new SqlParameter("@ProfileID", profileID));
        }

        public static int Insert(int profileID, int credentialID, bool selected, int orderID)
        {
            return InsertIdentity("INSERT INTO dbo.DiscoveryProfileCredentialsV3 (ProfileID, CredentialID, Selected, OrderID) VALUES (@ProfileID, @CredentialID, @Selected, @OrderID)",
                new SqlParameter("@ProfileID", profileID), new SqlParameter("@CredentialID", credentialID), new SqlParameter("@Selected", selected), new SqlParameter("@OrderID", orderID));
        }

        public bool Delete()
        {
            return ExecuteNonQuery("DELETE FROM dbo.DiscoveryProfileCredentialsV3 WHERE ID = @ID", new[] { new SqlParameter("@ID", ID) }) > 0;
        }

        protected override void UpdateData(DataRow row)
        {
            ID = row.Field<int>("ID");
            ProfileID = row.Field<int>("ProfileID");
        }
    }
}
