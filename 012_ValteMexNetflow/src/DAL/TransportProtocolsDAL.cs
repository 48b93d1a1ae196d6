/*
 * Reads and toggles rows of the TransportProtocols table, opening a new connection for each call.
 * GetData returns the full protocol list and SelectedCount the number of enabled protocols. Enable
 * and Disable update one row by ID and then record the change time in the
 * LastTransportProtocolsUpdate global setting through GlobalSettingsDAL; UpdateLastTime writes the
 * same setting through a stored procedure.
 */
namespace ValteMex.Netflow.DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using ValteMex.Orion.Common;
    using System.Web.UI;
    using ValteMex.Logging;
    using System.Web.UI.WebControls;

    public class TransportProtocolsDAL
    {
        private const string lastTransportProtocolsUpdate = "LastTransportProtocolsUpdate";

        /// <summary>
        /// Returns all protocols ordered by name, and throws instead of returning an empty list
        /// when the table has no rows.
        /// </summary>
        public static List<ItemProtocol> GetData()
        {
            using(SqlConnection sqlconn = DatabaseFunctions.OpenNewDatabaseConnection())
            {        
                using (SqlCommand sqlcmd = new SqlCommand())
                {
                    sqlcmd.Connection = sqlconn;
                    sqlcmd.CommandText = @" SELECT ALL ProtocolID, ProtocolName, ProtocolDesc,Enabled
		                                 FROM TransportProtocols ORDER BY ProtocolName ";
		        
		            using (SqlDataReader dataReader = sqlcmd.ExecuteReader())
		            {
		                if( dataReader.HasRows )
		                {   
		                    List<ItemProtocol> itemsProtacolList = new List<ItemProtocol>();
		                    
                            while (dataReader.Read())
                            {
                                ItemProtocol newItem = new ItemProtocol();
                                // The casts need ProtocolID as tinyint, names and descriptions as
                                // non-NULL strings and Enabled as bit; a NULL or another column
                                // type throws InvalidCastException.
                                newItem.ProtocolID   = (byte) dataReader["ProtocolID"];
                                newItem.ProtocolName = (string) dataReader["ProtocolName"];
                                newItem.ProtocolDesc = (string) dataReader["ProtocolDesc"];
                                newItem.Enabled      = (bool)   dataReader["Enabled"];
                                itemsProtacolList.Add(newItem);
                            }
		                return itemsProtacolList;
                        }
                        else
                        {
                            throw new Exception( "No TransportProtocols records found." );
                        }
                    }
                }
            }  
        }
        
         /// <summary>
         /// Counts the enabled protocols; count(*) comes back as an SQL int, which matches the
         /// (int) cast.
         /// </summary>
         public static int SelectedCount()
         {
            using(SqlConnection sqlconn = DatabaseFunctions.OpenNewDatabaseConnection())
            {        
                using (SqlCommand sqlcmd = new SqlCommand())
                {
                    sqlcmd.Connection = sqlconn;
                    sqlcmd.CommandText = @" SELECT count(*) AS Num FROM TransportProtocols WHERE Enabled = 1";
                    
                    using (SqlDataReader dataReader = sqlcmd.ExecuteReader())
                    {
                        if (dataReader.HasRows)
                        {
                            dataReader.Read();
                            return (int) dataReader["Num"];
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
         }

        [ Obsolete("We can use already existing method GlobalSettingsDAL.SetData() instead of this one") ]
        public static void UpdateLastTime()
        {
            using (SqlConnection sqlconn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand sqlcmd = new SqlCommand())
                {
                    sqlcmd.Connection = sqlconn;
                    // Style 120 formats the database server's current time as yyyy-mm-dd hh:mi:ss
                    // before the stored procedure saves it under LastTransportProtocolsUpdate.
                    sqlcmd.CommandText = @"declare @CurDate varchar(255)
                             select @CurDate = convert( varchar(255), GetDate(), 120 )
                             exec swsp_netflowSetGlobalSetting 'LastTransportProtocolsUpdate', @CurDate";

                    sqlcmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// An unknown ID updates no rows, yet the timestamp is still written. That timestamp is the
        /// web server's local time in the current culture's format, taken after the connection has
        /// closed.
        /// </summary>
        public static void Enable(int protocolNumber)
        {
            using (SqlConnection sqlconn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand sqlcmd = new SqlCommand())
                {
                    sqlcmd.Connection = sqlconn;
                    sqlcmd.CommandText = @"UPDATE TransportProtocols SET Enabled=1 WHERE ProtocolID=@Protocol";
                    sqlcmd.Parameters.AddWithValue("@Protocol", protocolNumber);
                    sqlcmd.ExecuteNonQuery();
                }
            }
            GlobalSettingsDAL.SetData(lastTransportProtocolsUpdate, DateTime.Now.ToString(), "string");
        }

        /// <summary>
        /// Same as Enable with Enabled=0, followed by the same timestamp update.
        /// </summary>
        public static void Disable(int protocolNumber)
        {
            using (SqlConnection sqlconn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand sqlcmd = new SqlCommand())
                {
                    sqlcmd.Connection = sqlconn;
                    sqlcmd.CommandText = @"UPDATE TransportProtocols SET Enabled=0 WHERE ProtocolID=@Protocol";
                    sqlcmd.Parameters.AddWithValue("@Protocol", protocolNumber);
                    sqlcmd.ExecuteNonQuery();
                }
            }
            GlobalSettingsDAL.SetData(lastTransportProtocolsUpdate, DateTime.Now.ToString(), "string");
        }
    }
}
