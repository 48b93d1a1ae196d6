using System;
using System.Data;

using System.Data.SqlClient;
using System.Text;

using ValteMex.Orion.Common;
using ValteMex.Logging;

namespace ValteMex.Netflow.Reporting {
	/// <summary>
	/// This class represents a table of the top transport protocols identified
    /// by the Orion NetFlow Traffic Analyzer from collected flows, based on the 
    /// supplied FilterCollection.
	/// </summary>
	public class TopProtocolsReport : TopObjectsReport {

        private static Log myLog = new Log();
        long _totalBytes;
        long _totalPackets;
		

		protected TopProtocolsReport() {}

        /// <summary>
        /// Executes queries to populate the report based on the given filters.
        /// </summary>
        /// <param name="rowCount">Number of rows to return.</param>
        /// <param name="filters">A single or set of filters based on which the
        /// data should be sorted and returned.</param>
        public TopProtocolsReport(Int32 rowCount, FilterCollection filters) {
            _totalBytes = 0;
            _totalPackets = 0;
            // In Absolute percentage mode the query fetches up to 100 rows, so the totals cover
            // more than the displayed rows. Only rowCount rows are still added to the report.
            Int32 realRowCount = (Int32)NetflowSettingsDAL.GetPercentageType() ==
                (Int32)PercentageType.Absolute ? 100 : rowCount;
            try {
                using (SqlCommand cmd = new SqlCommand(
                    CreateQuery(realRowCount, filters))) {

                    // If the per-node detail table is missing, the report stays empty and both
                    // totals remain zero. No connection is opened in that case.
                    if (!TableExists(cmd.CommandText)) {
                        return;
                    }
                    using (SqlConnection conn = 
                        DatabaseFunctions.OpenNewDatabaseConnection()) {
                        cmd.Connection = conn;

                        using (SqlDataReader reader = cmd.ExecuteReader()) {
                            LoadFromDataReader(reader, rowCount);
                        }
                    }
                }
            } catch (System.Exception e) {
                myLog.DebugFormat("Error creating TopProtocolsReport: \"{0}\".",
                    e.Message);
                // Rethrowing after logging keeps the original exception type and stack trace for
                // the caller.
                throw;
            }
		}
		


		//--------------------------------------------------------------------------

		protected override string CreateQuery(Int32 maxRows, FilterCollection filters) {
			StringBuilder sql = new StringBuilder();
            StringBuilder innerSql = new StringBuilder();

            // The inner TOP limits protocols per summarized source before the outer regroup. The
            // outer TOP applies the same limit again after merging.
            innerSql.Append("SELECT TOP ").Append(maxRows);
			innerSql.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, Protocol ");
            // The table name is built from the node ID, so each monitored node has its own detail
            // table.
            innerSql.Append(" FROM NetflowDetail_").Append(filters.NetflowSource.NodeID);

            if (filters.RequiresCorrelationJoin) {
                innerSql.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "); 
                innerSql.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }               
			
            // FilterSQL is appended without "AND", so it must be a complete condition even when no
            // user filter is set.
            innerSql.Append(" WHERE ").Append(filters.FilterSQL);
			innerSql.Append(" GROUP BY Protocol " );
            innerSql.Append(" ORDER BY SUM(TotalBytes) DESC ");            

            sql.Append(" SELECT TOP ").Append(maxRows);
            sql.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, FlowStats.Protocol, TransportProtocols.ProtocolName FROM ( ");
            // The inner query may be rewritten to read summary tables for the time period. Because
            // of that, the outer query sums and regroups by Protocol again.
            sql.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(innerSql.ToString(), filters));
            sql.Append(" ) AS FlowStats ");
            // A left join keeps protocols that have no TransportProtocols entry. Their
            // ProtocolName is DBNull, which later becomes an empty string.
            sql.Append(" LEFT OUTER JOIN TransportProtocols ON TransportProtocols.ProtocolID = FlowStats.Protocol ");
            sql.Append(" GROUP BY FlowStats.Protocol, TransportProtocols.ProtocolName ");
            sql.Append(" ORDER BY SUM(TotalBytes) DESC ");

            return sql.ToString();
		}

        

        protected override void LoadFromDataReader(IDataReader reader,
            Int32 rowCount) {
            long tb, tp;
            Int32 row = 0;
            while (reader.Read()) {
                // Every row read adds to the totals, including rows past rowCount. Example: with
                // rowCount 5 and 100 rows fetched, the totals cover all 100 rows.
                tb = Convert.ToInt64(reader["TotalBytes"]);
                _totalBytes += tb;
                tp = Convert.ToInt64(reader["TotalPackets"]);
                _totalPackets += tp;
                // Rows arrive in descending byte order, so the first rowCount rows are the
                // largest.
                if (row < rowCount) {
                    Add(new ProtocolReportRow(
                        Convert.ToInt32(reader["Protocol"]),
                        reader["ProtocolName"].ToString(), tb, tp));
                }
                ++row;
            }
        }


        /// <summary>
        /// Get the total number of packets under this heading.
        /// </summary>
        public override Int64 TotalPackets {
            get { return _totalPackets; }
        }

        /// <summary>
        /// Get the total number of bytes of the transport protocols under 
        /// this heading.
        /// </summary>
        public override Int64 TotalBytes {
            get { return _totalBytes; }
        }
    }    
}
