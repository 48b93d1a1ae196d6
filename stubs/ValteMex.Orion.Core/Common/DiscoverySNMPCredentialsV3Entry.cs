// Stand-in for the platform's SNMPv3 credential of discovery (the maker's platform, not available): rows of
// dbo.DiscoverySNMPCredentialsV3 (ID, UserName, Context, AuthPassword, PrivPassword, AuthLevel, AuthMethod,
// EncryptionMethod, AuthIsKey, PrivIsKey). Only the old discovery path, whose members are obsolete, uses it.
using System.Data.SqlClient;

namespace ValteMex.Orion.Core.Common
{
    public static class DiscoverySNMPCredentialsV3Entry
    {
        public enum AuthenticationLevels { NoAuthNoPriv, AuthNoPriv, AuthPriv }

        public enum AuthenticationMethods { None, MD5, SHA }

        public enum EncryptionMethods { None, DES, AES, AES192, AES256 }

        /// <summary>Stores the credential and returns its new ID.</summary>
        public static int Insert(string userName, string context, string authPassword, string privPassword, AuthenticationLevels level,
            AuthenticationMethods authMethod, EncryptionMethods encryption, bool authIsKey, bool privIsKey)
        {
            using (SqlCommand command = ValteMex.Orion.Common.SqlHelper.GetTextCommand(
                "INSERT INTO dbo.DiscoverySNMPCredentialsV3 (UserName, Context, AuthPassword, PrivPassword, AuthLevel, AuthMethod, EncryptionMethod, AuthIsKey, PrivIsKey) " +
                "VALUES (@UserName, @Context, @AuthPassword, @PrivPassword, @AuthLevel, @AuthMethod, @EncryptionMethod, @AuthIsKey, @PrivIsKey); SELECT CAST(SCOPE_IDENTITY() AS int)"))
            {
                command.Parameters.AddWithValue("@UserName", userName);
                command.Parameters.AddWithValue("@Context", context);
                command.Parameters.AddWithValue("@AuthPassword", authPassword);
                command.Parameters.AddWithValue("@PrivPassword", privPassword);
                command.Parameters.AddWithValue("@AuthLevel", (int)level);
                command.Parameters.AddWithValue("@AuthMethod", (int)authMethod);
                command.Parameters.AddWithValue("@EncryptionMethod", (int)encryption);
                command.Parameters.AddWithValue("@AuthIsKey", authIsKey);
                command.Parameters.AddWithValue("@PrivIsKey", privIsKey);
                return (int)ValteMex.Orion.Common.SqlHelper.ExecuteScalar(command);
            }
        }
    }
}
