/*
 * Reads engine data from the Engines table. The current engine's ID is looked up by host name on
 * first use and then kept. The primary engine's IP and any engine's IP are queried again on every
 * call through one scalar helper.
 */
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.Interfaces;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The polling engines of the installation (Engines): this collector's engine, read once, and
    /// the addresses of the primary and of any other engine.
    /// </summary>
    internal class EngineHelper : IEngineHelper
    {
        private int? _currentEngineId;

        public int CurrentEngineID
        {
            get
            {
                // Only the first read queries; later reads return the stored ID.
                if (!_currentEngineId.HasValue)
                    _currentEngineId = EnginesDAL.GetEngineId(AppContext.HostName);
                return _currentEngineId.Value;
            }
        }

        public bool IsThisMainEngine
        {
            // Compares the two IP strings with ==, so two null results also count as equal.
            get { return GetEngineIp(CurrentEngineID) == PrimaryEngineIP; }
        }

        public string PrimaryEngineIP
        {
            get { return Scalar("SELECT TOP 1 IP FROM Engines WHERE ServerType = 'Primary' ORDER BY EngineID", null); }
        }

        public string GetEngineIp(int engineId)
        {
            return Scalar("SELECT IP FROM Engines WHERE EngineID = @EngineID", engineId);
        }

        private static string Scalar(string sql, int? engineId)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                // The parameter is added only for the per-engine query; the primary query passes
                // null.
                if (engineId.HasValue)
                    cmd.Parameters.Add("@EngineID", SqlDbType.Int).Value = engineId.Value;
                object value = SqlHelper.ExecuteScalar(cmd);
                return value == null ? null : value.ToString();
            }
        }
    }
}
