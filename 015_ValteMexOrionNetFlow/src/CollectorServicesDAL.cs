using System.Data;
using System.Data.SqlClient;
using ValteMex.Netflow.Common;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The collector services of the installation are the flow engines: one registered (or its port
    /// changed) per server, or removed.
    /// </summary>
    internal class CollectorServicesDAL : ICollectorServicesDAL
    {
        public void UpdatedCollectorService(string serverName, string port)
        {
            FlowEnginesDAL.InsertEngine(serverName, port);
        }

        public void DeleteCollectorService(string serverName)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_FlowEnginesDelEngine @ServerName"))
            {
                cmd.Parameters.Add("@ServerName", SqlDbType.VarChar, 50).Value = serverName.ToUpperInvariant();
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }
    }
}
