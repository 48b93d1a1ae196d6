using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Base of the top-N reports: a subclass builds the query for a FilterCollection and loads
    /// the rows from the reader; the rows are enumerable and bindable.
    /// </summary>
    public abstract class TopObjectsReport : IReportTable, IEnumerable<INetflowReportRow>
    {
        private static readonly Log log = new Log();
        private static readonly Regex DetailTableRegex = new Regex(@"NetflowDetail_\d+", RegexOptions.IgnoreCase);
        private readonly List<INetflowReportRow> _rows = new List<INetflowReportRow>();

        public int RowCount { get { return _rows.Count; } }
        public abstract long TotalBytes { get; }
        public abstract long TotalPackets { get; }

        protected abstract string CreateQuery(int rowCount, FilterCollection filters);
        protected abstract void LoadFromDataReader(IDataReader reader, int rowCount);

        protected void Add(INetflowReportRow row)
        {
            _rows.Add(row);
        }

        /// <summary>Runs the query with a reader when the node's detail view exists or only summaries are read; rows past rowCount only add to the totals.</summary>
        protected void Load(int rowCount, FilterCollection filters)
        {
            int queryLimit = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute ? 100 : rowCount;
            try
            {
                using (SqlCommand command = SqlHelper.GetTextCommand(CreateQuery(queryLimit, filters)))
                {
                    if (!TableExists(command.CommandText))
                        return;
                    using (IDataReader reader = SqlHelper.ExecuteReader(command))
                        LoadFromDataReader(reader, rowCount);
                }
            }
            catch (Exception ex)
            {
                log.DebugFormat("Error creating {0}: \"{1}\".", GetType().Name, ex.Message);
                throw;
            }
        }

        /// <summary>True when the per-node detail view the query reads (NetflowDetail_N, 015 keeps it as a view over the detail tables) exists, or the query reads only summary tables.</summary>
        public static bool TableExists(string sql)
        {
            return ObjectExists(sql, "V");
        }

        /// <summary>True when the per-node detail view the query reads (NetflowDetail_N) exists, or the query reads only summary tables.</summary>
        public static bool ViewExists(string sql)
        {
            return ObjectExists(sql, "V");
        }

        private static bool ObjectExists(string sql, string type)
        {
            Match match = DetailTableRegex.Match(sql);
            if (!match.Success)
                return true;
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT CASE WHEN OBJECT_ID(@Name, @Type) IS NULL THEN 0 ELSE 1 END"))
            {
                command.Parameters.AddWithValue("@Name", "dbo." + match.Value);
                command.Parameters.AddWithValue("@Type", type);
                return Convert.ToInt32(SqlHelper.ExecuteScalar(command)) == 1;
            }
        }

        public IEnumerator<INetflowReportRow> GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        public bool ContainsListCollection { get { return false; } }

        public IList GetList()
        {
            return _rows;
        }
    }
}
