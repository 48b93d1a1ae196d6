// Stand-in for the configuration wizard host's database helper (the maker's wizard, not available):
// opens a SQL Server connection to the database the wizard configures.
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class DatabaseHelper
    {
        /// <summary>Returns an open connection; SQL Server authentication when useSqlSecurity, else Windows.</summary>
        public static IDbConnection CreateConnection(string server, string database, string user, string password, bool useSqlSecurity)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = database, IntegratedSecurity = !useSqlSecurity };
            if (useSqlSecurity)
            {
                builder.UserID = user;
                builder.Password = password;
            }
            SqlConnection connection = new SqlConnection(builder.ConnectionString);
            try
            {
                connection.Open();
                return connection;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }
    }
}
