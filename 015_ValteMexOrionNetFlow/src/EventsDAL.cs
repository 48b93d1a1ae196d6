/*
 * Inserts event records through the swsp_EventsIns stored procedure with parameterized values. The
 * short overload forwards with node and object IDs of 0, so an event of the module itself needs
 * only a type and a message.
 */
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    internal static class EventsDAL
    {
        public static void InsertEvent(int networkNode, int netObjectID, string netObjectType, int eventType, string message)
        {
            string sql = @"EXEC dbo.swsp_EventsIns @NetworkNode, @NetObjectID, @NetObjectType, @EventType, @Message";

            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@NetworkNode", SqlDbType.Int).Value = networkNode;
                cmd.Parameters.Add("@NetObjectID", SqlDbType.Int).Value = netObjectID;
                cmd.Parameters.Add("@NetObjectType", SqlDbType.Char, 1).Value = netObjectType;
                cmd.Parameters.Add("@EventType", SqlDbType.Int).Value = eventType;
                // The message is sent as SQL Text with no size given, unlike the one-character
                // NetObjectType.
                cmd.Parameters.Add("@Message", SqlDbType.Text).Value = message;

                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>An event of the module itself, tied to no node or object.</summary>
        public static void InsertEvent(int eventType, string message)
        {
            InsertEvent(0, 0, "", eventType, message);
        }
    }
}
