using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>Names of autonomous systems (table NetFlowAutonomousSystems, ID/Name).</summary>
    public static class AutonomousSystemDAL
    {
        /// <summary>The system's name, or its number when it has none.</summary>
        public static string GetAutonomousSystemName(int asID)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT Name FROM NetFlowAutonomousSystems WHERE ID = @ID"))
            {
                command.Parameters.AddWithValue("@ID", asID);
                string name = Convert.ToString(SqlHelper.ExecuteScalar(command));
                return string.IsNullOrEmpty(name) ? asID.ToString() : name;
            }
        }
    }
}
