// Stand-in for the platform's ValteMex.Orion.Common.SqlHelperExtensions (the maker's platform, not available):
// bulk copies a reader into a table over System.Data.SqlClient, columns matched by name.
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Common
{
    public static class SqlHelperExtensions
    {
        public static void ExecuteBulkCopy(string tableName, IDataReader reader)
        {
            ExecuteBulkCopy(tableName, reader, SqlBulkCopyOptions.Default);
        }

        public static void ExecuteBulkCopy(string tableName, IDataReader reader, SqlBulkCopyOptions options)
        {
            using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
            using (var bulkCopy = new SqlBulkCopy(connection, options, null) { DestinationTableName = tableName, BulkCopyTimeout = 0 })
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    bulkCopy.ColumnMappings.Add(reader.GetName(i), reader.GetName(i));
                bulkCopy.WriteToServer(reader);
            }
        }
    }
}
