// Stand-in for the platform's discovery lookups (the maker's platform, not available): interface type names are
// rows of dbo.InterfaceTypes (InterfaceType, Description).
using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common.DALs
{
    public static class DiscoveryDatabaseDAL
    {
        /// <summary>The name of the interface type, or an empty string when it is unknown.</summary>
        public static string GetInterfaceTypeDescription(int interfaceType)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT Description FROM dbo.InterfaceTypes WHERE InterfaceType = @Type"))
            {
                command.Parameters.AddWithValue("@Type", interfaceType);
                return Convert.ToString(SqlHelper.ExecuteScalar(command)) ?? string.Empty;
            }
        }
    }
}
