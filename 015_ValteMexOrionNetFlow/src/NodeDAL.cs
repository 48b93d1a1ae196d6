using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Nodes of the platform as the collector's messages name them.
    /// </summary>
    internal static class NodeDAL
    {
        /// <summary>The node's ID, caption, address and engine; null when there is no such node.</summary>
        public static Node GetNode(int nodeId)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT NodeID, Caption, IP_Address, EngineID FROM Nodes WHERE NodeID = @NodeID"))
            {
                cmd.Parameters.Add("@NodeID", SqlDbType.Int).Value = nodeId;
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    if (!reader.Read())
                        return null;
                    return new Node
                    {
                        Id = DatabaseFunctions.GetInt32(reader, 0),
                        Name = DatabaseFunctions.GetString(reader, 1),
                        IpAddress = DatabaseFunctions.GetString(reader, 2),
                        EngineID = DatabaseFunctions.GetInt32(reader, 3)
                    };
                }
            }
        }
    }
}
