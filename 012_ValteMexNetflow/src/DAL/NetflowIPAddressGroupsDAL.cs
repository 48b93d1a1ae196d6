/*
 * Stores named IP address ranges in the IPAddressGroups table and converts between dotted
 * addresses and the numeric form kept there. GetData reads every group sorted by range start and
 * turns the stored numbers back into dotted text. Update, Delete and Enable write a change and
 * then stamp the LastIPAddressGroupUpdate global setting with the current time.
 * ValidateNestedGroups reloads all groups through GetData to check a candidate range against them.
 * Each method opens and disposes its own connection, so the methods share no state besides the
 * database.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using System.Data;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.DAL
{
    public class NetflowIPAddressGroupsDAL
    {
        /// <summary>
        /// Global setting name that Update, Delete and Enable overwrite with the current time once
        /// their command has run.
        /// </summary>
        private const string lastIPAddressGroupUpdate = "LastIPAddressGroupUpdate";
        public static DataTable GetData()
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = cn;
                    myCommand.CommandText = @" SELECT ALL IPAddressGroupID, IPRangeStart, IPRangeEnd, IPAddressGroupName, Enabled
		                                     FROM IPAddressGroups ORDER BY IPRangeStart ";

                    using (SqlDataReader dr = myCommand.ExecuteReader())
                    {
                        // The table's column order differs from the SELECT list, and the
                        // positional Rows.Add below follows this table order, not the query's.
                        DataTable dt = new DataTable();
                        dt.Columns.Add("IPAddressGroupID",      typeof(int));
                        dt.Columns.Add("IPAddressGroupName",    typeof(string));
                        dt.Columns.Add("Enabled",               typeof(bool));
                        dt.Columns.Add("IPRangeStart",          typeof(string));
                        dt.Columns.Add("IPRangeEnd",            typeof(string));
                        

                        while (dr.Read())
                        {
                            dt.Rows.Add( dr["IPAddressGroupID"], 
                                         dr["IPAddressGroupName"], 
                                         dr["Enabled"], 
                                         Utility.Double2IP(Convert.ToDouble(dr["IPRangeStart"])),
                                         Utility.Double2IP(Convert.ToDouble(dr["IPRangeEnd"])));
                        }

                        return dt;
                    }
                }
            }
        }

        public static void Update(int groupID, string groupName, string ipStart, string ipEnd)
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = cn;
                    // A positive ID updates that row and leaves its Enabled flag alone; zero or a
                    // negative ID inserts a new group that starts enabled.
                    if (groupID > 0) 
                    {
                        myCommand.CommandText = " UPDATE IPAddressGroups SET IPRangeStart = @ipStart, IPRangeEnd = @ipEnd, IPAddressGroupName = @groupName WHERE (IPAddressGroupID = @groupID) ";
                        myCommand.Parameters.AddWithValue("groupID", groupID);
                    }
                    else
                    { 
                        myCommand.CommandText = " INSERT INTO IPAddressGroups (IPRangeStart, IPRangeEnd, IPAddressGroupName, Enabled) VALUES (@ipStart, @ipEnd, @groupName, 1) ";
                    }
                    
                    myCommand.Parameters.AddWithValue("@groupName", groupName);
                    myCommand.Parameters.AddWithValue("@ipStart", Utility.IP2Double(ipStart));
                    myCommand.Parameters.AddWithValue("@ipEnd", Utility.IP2Double(ipEnd));
                    myCommand.ExecuteNonQuery();
                }
            }
            // Reached only if the command did not throw, so a failed write leaves the timestamp
            // unchanged; the time is written with DateTime.Now.ToString(), in the process's
            // current culture format.
            GlobalSettingsDAL.SetData(lastIPAddressGroupUpdate, DateTime.Now.ToString(), "string");
        }

        public static void Delete(int groupID)
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = cn;
                    myCommand.CommandText =
                        " DELETE FROM IPAddressGroups WHERE (IPAddressGroupID = @groupID) ";
                    myCommand.Parameters.AddWithValue("@groupID", groupID);
                    myCommand.ExecuteNonQuery();
                }
            }
            GlobalSettingsDAL.SetData(lastIPAddressGroupUpdate, DateTime.Now.ToString(), "string");
        }

        /// <summary>
        /// Counts only groups whose Enabled flag is 1.
        /// </summary>
        public static int SelectedCount()
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                int recordCount;
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = cn;
                    myCommand.CommandText = " SELECT count(*) FROM IPAddressGroups WHERE Enabled = 1 ";
                    recordCount = Convert.ToInt32(myCommand.ExecuteScalar());
                }
                return recordCount;
            }
        }

        public static void Enable(int groupID, bool enableState)
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = cn;
                    myCommand.CommandText = "UPDATE IPAddressGroups SET Enabled=@enabled where IPAddressGroupID = @groupID";
                    myCommand.Parameters.AddWithValue("@groupID", groupID);
                    // The bool is stored as 1 or 0, the same values the insert and SelectedCount
                    // use.
                    myCommand.Parameters.AddWithValue("@enabled", enableState ? 1 : 0);
                    myCommand.ExecuteNonQuery();
                }
            }
            GlobalSettingsDAL.SetData(lastIPAddressGroupUpdate, DateTime.Now.ToString(), "string");
        }
        /// <summary>
        /// Writes the same LastIPAddressGroupUpdate setting through a stored procedure, but with
        /// the database server's clock in style 120 (yyyy-mm-dd hh:mi:ss) instead of the web
        /// process's local time.
        /// </summary>
        [Obsolete("We can use already existing method GlobalSettingsDAL.SetData() instead of this one")]
        public static void UpdateLastTime()
        {
            using (SqlConnection cn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand myCommand = new SqlCommand())
                {
                    myCommand.Connection = cn;
                    myCommand.CommandText = @" declare @CurDate varchar(255)
                                         select @CurDate = convert( varchar(255), GetDate(), 120 )
                                         exec swsp_netflowSetGlobalSetting 'LastIPAddressGroupUpdate', @CurDate";
                    myCommand.ExecuteNonQuery();
                }
            }
        }
        public class Utility
        {
            public static string Double2IP(double ipDouble)
            {
                string ipString = string.Empty; double temp = 0d;

                for (int i = 0; i < 4; i++)
                {
                    temp = ipDouble%1000;
                    ipString = i == 0 ? temp.ToString() : temp + "." + ipString;
                    ipDouble = (ipDouble-(ipDouble%1000))/1000;
                }

                return ipString;
            }

            public static double IP2Double(string ipString)
            {
                double ipDouble = 0;
                string[] ipHunks = new string[4];

                ipHunks = ipString.Split('.');
                for (int i = 0; i < 4; i++)
                    ipDouble = (ipDouble * 1000) + int.Parse(ipHunks[i]);

                return ipDouble;
            }

            /// <summary>
            /// Returns false when the candidate range lies inside, or fully covers, any other
            /// group's range; the row with the same id is skipped so a group can be re-saved.
            /// Identical ranges count as nested, while a partial overlap such as 10-20 against
            /// 15-30 passes.
            /// </summary>
            public static bool ValidateNestedGroups(int id, double ipStart, double ipEnd)
            {
                bool res = true;
                DataTable dt = NetflowIPAddressGroupsDAL.GetData();

                foreach (DataRow dr in dt.Rows)
                    if ((int)dr["IPAddressGroupID"] != id)
                    {
                        double s = IP2Double((string)dr["IPRangeStart"]);
                        double e = IP2Double((string)dr["IPRangeEnd"]);
                        if ((ipStart >= s && ipEnd <= e) ||
                            (ipStart <= s && ipEnd >= e))
                        {
                            res = false;
                            break;
                        }
                    }

                return res;
            } 
        }
    }
}
