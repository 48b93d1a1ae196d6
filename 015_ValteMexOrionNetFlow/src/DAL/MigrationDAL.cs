using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.Migration;

namespace ValteMex.Orion.NetFlow.DAL
{
    /// <summary>
    /// The postponed migration of the NTA 3.0 tables to their new file groups: the tables left to
    /// migrate, their new layout, the portions moved and the progress kept in
    /// NetFlowMigrationOverallProgress.
    /// </summary>
    internal static class MigrationDAL
    {
        /// <summary>The old tables still to migrate and how many rows each holds.</summary>
        public static IDictionary<string, long> GetTableList()
        {
            var result = new Dictionary<string, long>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_NetFlowMigrationGetTableList"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                    result[DatabaseFunctions.GetString(reader, 0)] = DatabaseFunctions.GetLong(reader, 1);
            }
            return result;
        }

        /// <summary>The rows migrated so far, and the progress (in percent) of the last file-group shrink.</summary>
        public static long GetCurrentProgress(out int shrinkProgressForFileGroup)
        {
            shrinkProgressForFileGroup = 0;
            using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT RecordsProcessed, ShrinkProgressForFileGroup FROM NetFlowMigrationOverallProgress"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                if (!reader.Read())
                    return 0;
                shrinkProgressForFileGroup = DatabaseFunctions.GetInt32(reader, 1);
                return DatabaseFunctions.GetLong(reader, 0);
            }
        }

        /// <summary>
        /// Makes the new tables of an old one ready; the configuration lists the new table(s), the
        /// migration type and the unique key. Returns the new tables' layout.
        /// </summary>
        public static IList<NewTableMigrationConfig> PrepareMigrationEnvironment(string tableName, IList<string> configuration)
        {
            var result = new List<NewTableMigrationConfig>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_NetFlowMigrationPrepare @TableName, @NewTable, @SecondTable"))
            {
                cmd.Parameters.Add("@TableName", SqlDbType.VarChar, 128).Value = tableName;
                cmd.Parameters.Add("@NewTable", SqlDbType.VarChar, 128).Value = configuration[0];
                cmd.Parameters.Add("@SecondTable", SqlDbType.VarChar, 128).Value = configuration[1];
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        result.Add(new NewTableMigrationConfig(
                            DatabaseFunctions.GetString(reader, "TableName"), DatabaseFunctions.GetString(reader, "SchemaName"),
                            DatabaseFunctions.GetString(reader, "Clause"), DatabaseFunctions.GetString(reader, "FileGroupName"),
                            DatabaseFunctions.GetInt32(reader, "FileGroupID"), configuration[2], configuration[3]));
                    }
                }
            }
            return result;
        }

        /// <summary>Moves the next portion of rows; the rows moved, or -1 when the procedure failed.</summary>
        public static int MigrateNextDataPortion(string tableName, int packetSize, IList<NewTableMigrationConfig> configuration)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("DECLARE @Rows int EXEC @Rows = dbo.swsp_NetFlowMigrationPortionInsert @TableName, @PacketSize, @MigrationType, @UniqueKey SELECT @Rows"))
            {
                cmd.Parameters.Add("@TableName", SqlDbType.VarChar, 128).Value = tableName;
                cmd.Parameters.Add("@PacketSize", SqlDbType.Int).Value = packetSize;
                cmd.Parameters.Add("@MigrationType", SqlDbType.VarChar, 20).Value = configuration[0].TypeOfMigration.ToString();
                cmd.Parameters.Add("@UniqueKey", SqlDbType.VarChar, 128).Value = configuration[0].UniqueKeyName ?? string.Empty;
                cmd.CommandTimeout = 0;
                object rows = SqlHelper.ExecuteScalar(cmd);
                return rows == null || rows is DBNull ? -1 : Convert.ToInt32(rows);
            }
        }

        public static void UpdateStat(long recordsProcessed)
        {
            Execute("UPDATE NetFlowMigrationOverallProgress SET RecordsProcessed = @Value", recordsProcessed);
        }

        public static void UpdateShrinkStatForFileGroup(int shrinkProgress)
        {
            Execute("UPDATE NetFlowMigrationOverallProgress SET ShrinkProgressForFileGroup = @Value", shrinkProgress);
        }

        /// <summary>Drops a migrated table; a table of the migration itself is only dropped when it exists.</summary>
        public static void DropNetflowTable(string tableName, bool onlyIfExists)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_NetFlowMigrationDropTable @TableName, @OnlyIfExists"))
            {
                cmd.Parameters.Add("@TableName", SqlDbType.VarChar, 128).Value = tableName;
                cmd.Parameters.Add("@OnlyIfExists", SqlDbType.Bit).Value = onlyIfExists;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }

        public static string GetPrimaryGroupLogicName()
        {
            return Name("SELECT TOP 1 name FROM sys.database_files WHERE data_space_id = 1");
        }

        public static string GetLogFileLogicName()
        {
            return Name("SELECT TOP 1 name FROM sys.database_files WHERE type_desc = 'LOG'");
        }

        private static string Name(string sql)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                return Convert.ToString(SqlHelper.ExecuteScalar(cmd));
            }
        }

        private static void Execute(string sql, long value)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                cmd.Parameters.Add("@Value", SqlDbType.BigInt).Value = value;
                SqlHelper.ExecuteNonQuery(cmd);
            }
        }
    }
}
