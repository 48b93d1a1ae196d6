/*
 * Reads and renames DiffServ type-of-service entries in the TypesOfService table. GetData returns
 * name and code point pairs as a two-column table. UpdateToSName renames the entry for one code
 * point, then stamps the change time in global settings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
    public class NetflowTypesOfServiceDAL
    {
        /// <summary>
        /// Settings key under which UpdateToSName records when a name last changed.
        /// </summary>
        private const string lastToSUpdate = "LastToSUpdate";

        public static DataTable GetData()
        {
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    // Rows with ToSID 1 or below are left out, and the rest come back sorted by
                    // code point.
                    cmd.CommandText = " SELECT ALL ToSName, DSCP \r\n" +
                        "\t\t                                 FROM TypesOfService \r\n" +
                        "                                         WHERE (ToSID > 1) \r\n" +
                        "                                         ORDER BY DSCP ";
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        // DSCP is added first, so Rows.Add must pass values in that order, the
                        // reverse of the SELECT list.
                        dt.Columns.Add("DSCP", typeof(string));
                        dt.Columns.Add("ToSName", typeof(string));
                        while (reader.Read())
                        {
                            dt.Rows.Add(
                                    reader["DSCP"],
                                    reader["ToSName"]
                                    );
                        }
                        return dt;
                    }
                }
            }
        }

        public static void UpdateToSName(string name, string codePoint)
        {
            // Only exactly six 0 or 1 characters pass, e.g. "101110"; "10111" throws before any
            // connection opens.
            if (!Regex.IsMatch(codePoint, @"^[01]{6}$"))
            {
                throw new ArgumentException("Code Point string is not a valid DiffServ Code Point");
            }
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = "UPDATE TypesOfService " +
                                      "SET ToSName=@Name " +
                                      "WHERE DSCP=@CodePoint ";

                    cmd.Parameters.AddWithValue("@Name", name);
                    cmd.Parameters.AddWithValue("@CodePoint", codePoint);

                    cmd.ExecuteNonQuery();
                }
            }
            // Runs only after the update succeeds, and even when no row matched, storing local
            // time as text.
            GlobalSettingsDAL.SetData(lastToSUpdate, DateTime.Now.ToString(), "string");
        }

    }
}
