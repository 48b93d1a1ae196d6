// Stand-in for the platform's SNMP v1/v2c credential of discovery (the maker's platform, not available): rows of
// dbo.DiscoverySNMPCredentials (ID, SNMPVersion, Community). Only the old discovery path, whose members are
// obsolete, uses it.
using System.Data.SqlClient;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.Common
{
    public static class DiscoverySNMPCredentialsEntry
    {
        /// <summary>Stores the community and returns its new ID.</summary>
        public static int Insert(BaseSNMPCredentials.SnmpVersions version, string community)
        {
            using (SqlCommand command = ValteMex.Orion.Common.SqlHelper.GetTextCommand(
                "INSERT INTO dbo.DiscoverySNMPCredentials (SNMPVersion, Community) VALUES (@Version, @Community); SELECT CAST(SCOPE_IDENTITY() AS int)"))
            {
                command.Parameters.AddWithValue("@Version", (int)version);
                command.Parameters.AddWithValue("@Community", community);
                return (int)ValteMex.Orion.Common.SqlHelper.ExecuteScalar(command);
            }
        }
    }
}
