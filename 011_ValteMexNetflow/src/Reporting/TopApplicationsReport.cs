/*
 * Builds a ranked list of TCP and UDP ports by traffic volume for one NetFlow source node, plus
 * grand byte and packet totals. The public constructor builds the SQL with CreateQuery, runs it on
 * a new connection, and passes the reader to LoadFromDataReader. LoadFromDataReader adds up every
 * row it reads into the totals but keeps only the first rowCount rows as ApplicationReportRow
 * entries. Each kept row then looks up its own application name by port.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using ValteMex.Orion.Common;


namespace ValteMex.Netflow.Reporting {
	/// <summary>
    /// This class represents a table of the top destination and source ports identified
    /// by the Orion NetFlow Traffic Analyzer from collected flows, based on the 
    /// supplied FilterCollection.
    /// </summary>
	public class TopApplicationsReport : TopObjectsReport {

        /// <summary>
        /// Running sums filled only by LoadFromDataReader; they stay zero if the report table is
        /// missing or the query returns no rows.
        /// </summary>
        long _totalBytes;
        long _totalPackets;

        protected TopApplicationsReport() {
        }

        /// <summary>
        /// Executes queries to populate the report based on the given filters.
        /// </summary>
        /// <param name="rowCount">Number of rows to return.</param>
        /// <param name="filters">A single or set of filters based on which the
        /// data should be sorted and returned.</param>
        public TopApplicationsReport(Int32 rowCount, FilterCollection filters) {
            _totalPackets = 0;
            _totalBytes = 0;

            // In Absolute percentage mode the query fetches up to 100 ports while only rowCount
            // are kept, so the totals cover more than the shown rows; with rowCount 10, up to 100
            // rows are summed and 10 are listed.
            Int32 realRowCount = (Int32)NetflowSettingsDAL.GetPercentageType() ==
                (Int32)PercentageType.Absolute ? 100 : rowCount;

            try {
                using (SqlCommand cmd = new SqlCommand(
                    CreateQuery(realRowCount, filters))) {

                    // A missing table leaves an empty report with zero totals instead of raising
                    // an error.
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
                // Every failure, including SQL errors, is rethrown wrapped under one message, with
                // the cause kept as the inner exception.
                throw new Exception("Unable to create TopApplicationsReport.", e);
            }
        }



        //--------------------------------------------------------------------------

        protected override string CreateQuery(Int32 rowCount, FilterCollection filters) {

            StringBuilder sql = new StringBuilder();
            StringBuilder innerSql = new StringBuilder();
            // The first branch ranks source ports and the second ranks destination ports, each
            // capped at rowCount groups.
            innerSql.AppendFormat(" SELECT TOP {0} ", rowCount);
            innerSql.Append("SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, SourcePort AS Port ");
            innerSql.Append(" FROM NetflowDetail_").Append(filters.NetflowSource.NodeID);

            // The correlation joins are added only when the filters refer to correlated source or
            // destination addresses.
            if (filters.RequiresCorrelationJoin) {
                innerSql.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "); 
                innerSql.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }

            // Port 0 is dropped, and only protocols 6 (TCP) and 17 (UDP) are counted; FilterSQL
            // comes after a trailing AND, so it must supply a condition.
            innerSql.Append(" WHERE (SourcePort <> 0) AND " +
				" (Protocol=6 OR Protocol=17) AND ");
				
            innerSql.Append(filters.FilterSQL);
            innerSql.Append(" GROUP BY SourcePort ");
            innerSql.Append(" ORDER BY SUM(TotalBytes) DESC ");
            // UNION ALL keeps duplicate rows, so a port that appears as both source and
            // destination gets two rows here and is summed by the outer query.
            innerSql.Append(" UNION ALL ");

            innerSql.AppendFormat(" SELECT TOP {0} ", rowCount);
            innerSql.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, DestPort AS Port ");
            innerSql.Append(" FROM NetflowDetail_").Append(filters.NetflowSource.NodeID);
            
            if (filters.RequiresCorrelationJoin) {
                innerSql.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "); 
                innerSql.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            }

            innerSql.Append(" WHERE (DestPort <> 0) AND " +
				" (Protocol=6 OR Protocol=17) AND ");
				
            innerSql.Append(filters.FilterSQL);
            innerSql.Append(" GROUP BY DestPort ");
            innerSql.Append(" ORDER BY SUM(TotalBytes) DESC ");

            // The outer query merges both branches per port, joins the service name, and keeps the
            // top rowCount by total bytes.
            sql.Append(" SELECT TOP ").Append(rowCount);
            sql.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, FlowStats.Port, ServicePorts.ServiceName FROM ( ");
            sql.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(innerSql.ToString(), filters));
            sql.Append(" ) AS FlowStats ");
            sql.Append(" LEFT OUTER JOIN ServicePorts ON ServicePorts.Port = FlowStats.Port ");
            sql.Append(" GROUP BY FlowStats.Port, ServicePorts.ServiceName ");
            sql.Append(" ORDER BY SUM(TotalBytes) DESC ");

            return sql.ToString();
        }

      

        protected override void LoadFromDataReader(IDataReader reader,
            Int32 rowCount) {
            long tb, tp;
            Int32 row = 0;
            while (reader.Read()) {
                tb = Convert.ToInt64(reader["TotalBytes"]);
                _totalBytes += tb;
                tp = Convert.ToInt64(reader["TotalPackets"]);
                _totalPackets += tp;
                // Rows past rowCount still add to the totals above but are not listed.
                if (row < rowCount) {
                    // The cast unboxes the Port column directly, so it must come back as a 32-bit
                    // integer.
                    Add(new ApplicationReportRow((Int32)reader["Port"],
                         tb, tp));
                }
                ++row;
            }
        }


        
        /// <summary>
        /// Get the total number of packets on all flows under this heading
        /// </summary>
        public override long TotalPackets {
            get { return _totalPackets; }
        }

        /// <summary>
        /// Get the total number of bytes on all flows under this heading
        /// </summary>
        public override long TotalBytes {
            get { return _totalBytes; }
        }

    }
}
