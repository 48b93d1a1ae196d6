/*
 * Reads NetFlow global settings from the database. One value is looked up by key through a stored
 * procedure, or all key/value pairs are read from the settings table in one query. Each call opens
 * and disposes its own connection, and missing or NULL values come back as empty strings.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using System;

namespace ValteMex.Orion.NetFlow
{
	public class GlobalSettingsDAL
	{
		public static string GetGlobalSetting(string key)
		{
			const string sql = @"EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings @key";
			using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				command.Parameters.AddWithValue("key", key);

				// ExecuteScalar gives null when no row comes back and DBNull when the first column
				// is NULL. Both cases map to string.Empty.
				object value = command.ExecuteScalar();

			    return value == null || value == DBNull.Value
			        ? string.Empty
			        : Convert.ToString(value);
			}
		}

		public static IDictionary<string,string> GetAllGlobalSetting()
		{
			// NOLOCK reads without waiting for writers' locks, so rows that are still changing may
			// be read uncommitted.
			const string sql = @"Select KeyName, Value
                           From NetFlowGlobalSettings WITH (NOLOCK)";

			IDictionary<string, string> result = new Dictionary<string, string>();
			using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				using (var reader = SqlHelper.ExecuteReader(command))
				{
				    while (reader.Read())
				    {
                        // Add throws on a repeated key, and a NULL value comes back as an empty string.
                        result.Add(reader.GetString(0), reader.IsDBNull(1) ? string.Empty : reader.GetString(1));
				    }
				}
				return result;
			}
		}

	}
}
