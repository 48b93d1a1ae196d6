// Stand-in for the platform's ValteMex.Orion.Common.DatabaseFunctions (the maker's platform, not available):
// connections from OrionConfiguration.ConnectionString, reader getters where DBNull gives the default, CSV export.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace ValteMex.Orion.Common
{
    public static partial class DatabaseFunctions
    {
        /// <summary>Returns an open connection.</summary>
        public static SqlConnection OpenNewDatabaseConnection()
        {
            SqlConnection connection = new SqlConnection(OrionConfiguration.ConnectionString);
            try
            {
                connection.Open();
                return connection;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        /// <summary>Throws when the database cannot be reached.</summary>
        public static void CheckDatabaseConnection()
        {
            using (OpenNewDatabaseConnection())
            {
            }
        }

        private static T Get<T>(IDataRecord reader, int index, Func<int, T> read)
        {
            return reader.IsDBNull(index) ? default(T) : read(index);
        }

        public static string GetString(IDataRecord reader, int index) { return Get(reader, index, i => Convert.ToString(reader.GetValue(i))); }
        public static string GetString(IDataRecord reader, string name) { return GetString(reader, reader.GetOrdinal(name)); }
        public static int GetInt32(IDataRecord reader, int index) { return Get(reader, index, i => Convert.ToInt32(reader.GetValue(i))); }
        public static int GetInt32(IDataRecord reader, string name) { return GetInt32(reader, reader.GetOrdinal(name)); }
        public static long GetLong(IDataRecord reader, int index) { return Get(reader, index, i => Convert.ToInt64(reader.GetValue(i))); }
        public static byte GetByte(IDataRecord reader, int index) { return Get(reader, index, i => Convert.ToByte(reader.GetValue(i))); }
        public static byte GetByte(IDataRecord reader, string name) { return GetByte(reader, reader.GetOrdinal(name)); }
        public static bool GetBoolean(IDataRecord reader, int index) { return Get(reader, index, i => Convert.ToBoolean(reader.GetValue(i))); }
        public static bool GetBoolean(IDataRecord reader, string name) { return GetBoolean(reader, reader.GetOrdinal(name)); }
        public static double GetDouble(IDataRecord reader, int index) { return Get(reader, index, i => Convert.ToDouble(reader.GetValue(i))); }
        public static double GetDouble(IDataRecord reader, string name) { return GetDouble(reader, reader.GetOrdinal(name)); }
        public static DateTime GetDateTime(IDataRecord reader, int index) { return Get(reader, index, i => Convert.ToDateTime(reader.GetValue(i))); }
        public static DateTime GetDateTime(IDataRecord reader, string name) { return GetDateTime(reader, reader.GetOrdinal(name)); }

        /// <summary>Writes the table as CSV with a header row.</summary>
        public static void DataTableToCSV(DataTable table, StreamWriter writer)
        {
            writer.WriteLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => EscapeCsvString(c.ColumnName))));
            foreach (DataRow row in table.Rows)
                writer.WriteLine(string.Join(",", row.ItemArray.Select(v => EscapeCsvString(v == DBNull.Value ? null : Convert.ToString(v)))));
            writer.Flush();
        }

        /// <summary>Quotes a value and doubles the quotes inside; null gives an empty quoted value.</summary>
        public static string EscapeCsvString(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }
    }
}
