// Stand-in for the platform's VMware data access (the maker's platform, not available): the ESX API timeout is the
// appSettings key "VMwareESXAPITimeoutSeconds" (30 when missing); credentials are rows of dbo.VMwareCredentials
// (ID, Name, Username, Password).
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Common
{
    public static class VMwareDAL
    {
        public static TimeSpan GetVMwareEXSAPITimeout()
        {
            int seconds;
            return TimeSpan.FromSeconds(int.TryParse(ConfigurationManager.AppSettings["VMwareESXAPITimeoutSeconds"], out seconds) ? seconds : 30);
        }

        public static VMCredential GetVMwareCredential(long credentialID)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT ID, Name, Username, Password FROM dbo.VMwareCredentials WHERE ID = @ID"))
            {
                command.Parameters.AddWithValue("@ID", credentialID);
                DataTable table = SqlHelper.ExecuteDataTable(command);
                if (table.Rows.Count == 0)
                    return null;
                DataRow row = table.Rows[0];
                return new VMCredential { VMCredentialID = Convert.ToInt64(row["ID"]), Description = row.Field<string>("Name"), Username = row.Field<string>("Username"), Password = row.Field<string>("Password") };
            }
        }
    }
}
