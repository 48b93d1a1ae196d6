// Stand-in for the platform's shared-credential store (the maker's platform, not available): credentials are rows
// of dbo.Credential (ID, CredentialOwner, Description, Username, Password).
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.SharedCredentials
{
    public class CredentialManager
    {
        /// <summary>The credential of the owner with that ID, or null when there is none.</summary>
        public T GetCredential<T>(string owner, int id) where T : UsernamePasswordCredential, new()
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(
                "SELECT ID, Description, Username, Password FROM dbo.Credential WHERE ID = @ID AND CredentialOwner = @Owner"))
            {
                command.Parameters.AddWithValue("@ID", id);
                command.Parameters.AddWithValue("@Owner", owner);
                DataTable table = SqlHelper.ExecuteDataTable(command);
                if (table.Rows.Count == 0)
                    return null;
                DataRow row = table.Rows[0];
                return new T { ID = row.Field<int>("ID"), Description = row.Field<string>("Description"), Username = row.Field<string>("Username"), Password = row.Field<string>("Password") };
            }
        }
    }
}
