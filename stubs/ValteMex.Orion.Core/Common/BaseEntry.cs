// Stand-in for the platform's base of its table-row classes (the maker's platform, not available): an entry
// fills itself from a DataRow; statements run through SqlHelper with their values as parameters.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common
{
    public abstract class BaseEntry
    {
        protected abstract void UpdateData(DataRow dbData);

        protected static DataTable ExecuteDataTable(string sql, SqlParameter[] parameters)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(sql))
            {
                command.Parameters.AddRange(parameters);
                return SqlHelper.ExecuteDataTable(command);
            }
        }

        protected static int ExecuteNonQuery(string sql, SqlParameter[] parameters)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(sql))
            {
                command.Parameters.AddRange(parameters);
                return SqlHelper.ExecuteNonQuery(command);
            }
        }

        /// <summary>Runs an INSERT that ends with "SELECT SCOPE_IDENTITY()" and returns the new ID.</summary>
        protected static int InsertIdentity(string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(sql + "; SELECT CAST(SCOPE_IDENTITY() AS int)"))
            {
                command.Parameters.AddRange(parameters);
                return (int)SqlHelper.ExecuteScalar(command);
            }
        }

        protected static List<T> Load<T>(string sql, params SqlParameter[] parameters) where T : BaseEntry, new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in ExecuteDataTable(sql, parameters).Rows)
            {
                T entry = new T();
                entry.UpdateData(row);
                list.Add(entry);
            }
            return list;
        }
    }
}
