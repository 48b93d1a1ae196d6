/*
 * Builds and runs a top-domains traffic report for one netflow source node. The constructor builds
 * SQL with CreateQuery, runs it only when TableExists accepts the query text, and passes the
 * reader to LoadFromDataReader. LoadFromDataReader adds every returned row to running byte and
 * packet totals but keeps only the first rowCount rows as DomainReportRow objects. The query sums
 * traffic per destination domain and per source domain, unions both, then regroups by domain so a
 * domain seen on both sides becomes one row. DomainReportRow exposes its values under several
 * case-insensitive column names.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Data;

using ValteMex.Netflow.BusinessLayer;
using ValteMex.Netflow.BusinessLayer.DataAccess;
using ValteMex.Orion.Common;
using ValteMex.Logging;

namespace ValteMex.Netflow.Reporting
{
    //SourceDomainID, DestDomainID, TotalBytes (report time/period total)

    public class TopDomainsReport : TopObjectsReport
    {
        #region members
        private long _totalBytes;
        private long _totalPackets;
        private static Log myLog = new Log();
        #endregion

        #region ctors
        public TopDomainsReport(int rowCount, FilterCollection filters)
        {
            _totalBytes = 0;
            _totalPackets = 0;

            // With Absolute percentages the query fetches up to 100 rows, but LoadFromDataReader
            // still keeps only rowCount of them. For example, rowCount 10 fetches up to 100 rows,
            // adds the first 10 as rows, and sums all 100 into the totals.
            int queryLimit = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute ? 100 : rowCount;

            try
            {
                //define SQL query (use correct netflowdetailsXXX table and right filters in where clause)
                using (SqlCommand cmd = new SqlCommand(CreateQuery(queryLimit,filters)))
                {
                    // When this check fails, no query runs and the report stays empty with both
                    // totals at zero.
                    if (TableExists(cmd.CommandText))
                    {
                        using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
                        {
                            cmd.Connection = conn;
                            using (SqlDataReader reader = cmd.ExecuteReader())
                            {
                                LoadFromDataReader(reader, rowCount);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                myLog.DebugFormat("Error creating TopDomainsReport: \"{0}\".", exc.Message);
                // A bare throw rethrows the same exception with its stack after the message is
                // logged at debug level.
                throw;
            }    
            
        }

        /// <summary>
        /// Nothing is loaded here, so both totals keep their zero defaults.
        /// </summary>
        protected TopDomainsReport() { } //never use this constructor

        #endregion

        protected override string CreateQuery(int rowCount, FilterCollection filters)
        {
            StringBuilder finalStatement = new StringBuilder();

            //1) Part for destination:
            System.Text.StringBuilder allDest = new StringBuilder();

            // Each branch is capped at rowCount domains by byte sum, so a domain outside one
            // branch's top list adds nothing from that side to the outer sum.
            allDest.AppendFormat(" SELECT TOP {0} ", rowCount);
            allDest.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            allDest.Append("         DestCorrelation.Domain AS Domain "); //this is what and only what changes - Domain instead IPAddress

            // The table name comes from the node id, for example NodeID 5 gives NetflowDetail_5.
            allDest.Append(" FROM NetflowDetail_").Append(filters.NetflowSource.NodeID);
            allDest.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "); 
            allDest.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            // Rows with no correlation match have a NULL Domain, which also fails the <> '' test.
            // FilterSQL follows AND directly, so it must be a complete boolean SQL condition.
            allDest.Append(" WHERE DestCorrelation.Domain <> '' AND ").Append(filters.FilterSQL);
            allDest.Append(" GROUP BY DestCorrelation.Domain ");

            allDest.Append(" ORDER BY SUM(TotalBytes) DESC ");


            //Part for source
            allDest.Append(" \n UNION ALL \n ");

            allDest.AppendFormat(" SELECT TOP {0} ", rowCount);
            allDest.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            allDest.Append("         SourceCorrelation.Domain AS Domain "); //this is what and only what changes - Domain instead IPAddress

            allDest.Append(" FROM NetflowDetail_").Append(filters.NetflowSource.NodeID);
            allDest.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort ");
            allDest.Append(" LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            allDest.Append(" WHERE SourceCorrelation.Domain <> '' AND ").Append(filters.FilterSQL);
            allDest.Append(" GROUP BY SourceCorrelation.Domain ");

            allDest.Append(" ORDER BY SUM(TotalBytes) DESC ");

            
            //2) Apply grouping to final results and sort for each group
            finalStatement.Append(" SELECT TOP ").Append(rowCount); //get top N rows
            finalStatement.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            finalStatement.Append("      FlowStats.Domain FROM ( ");
            // The union is passed through TransformSimpleSQLForSummary together with the filters
            // before it is wrapped as the derived table FlowStats.
            finalStatement.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(allDest.ToString(), filters));
            finalStatement.Append(" ) AS FlowStats ");

            // Regrouping merges a domain found in both branches, for example 300 bytes as
            // destination plus 200 as source gives one row of 500 bytes.
            finalStatement.Append(" GROUP BY FlowStats.Domain ");
            finalStatement.Append(" ORDER BY SUM(TotalBytes) DESC ");

            return finalStatement.ToString();
        }

        protected override void LoadFromDataReader(IDataReader reader, int rowCount)
        {
            //things needed for 'Other' row
            long totalBytes, totalPackets;

            //rows beyond rowCount only count toward the totals
            int rowsRead = 0; 
            // Rows arrive already sorted by total bytes, largest first, so the rows kept are the
            // largest ones.
            while (reader.Read())
            {
                totalBytes = Convert.ToInt64(reader["TotalBytes"]);
                _totalBytes += totalBytes;
                totalPackets = Convert.ToInt64(reader["TotalPackets"]);
                _totalPackets += totalPackets;
                // Rows past rowCount still count toward the totals but are not added as report
                // rows.
                if (rowsRead < rowCount)
                {
                    Add(new DomainReportRow(
                        reader["Domain"].ToString(),
                        totalBytes, totalPackets));
                }

                rowsRead++;

            }
        }


        /// <summary>
        /// This total covers every row read from the query, including rows that were not added to
        /// the report.
        /// </summary>
        public override long TotalPackets
        {
            get { return _totalPackets; }
        }

        public override long TotalBytes
        {
            get { return _totalBytes; }
        }
    }

    public class DomainReportRow : INetflowReportRow
    {
        #region members
        private string _domain;
        private long _totalBytes, _totalPackets;
        #endregion

        #region ctors
        public DomainReportRow(string domain, long totalBytes, long totalPackets)
        {
            _domain = domain;
            _totalBytes = totalBytes;
            _totalPackets = totalPackets;
        }
        #endregion

        #region properties

        public string Domain
        {
            get { return _domain; }
        }
        public object this[string name]
        {
            get { return GetValue(name); }
        }

        #endregion

        public object GetValue(string Name)
        {
            // Matching ignores case because the name is lower-cased first. A null name throws
            // here, and an unknown name returns an empty string rather than null.
            switch (Name.ToLowerInvariant())
            {
                case "name":
                case "domainname":
                case "domainid":
                case "domain":
                    return _domain;
                case "total bytes":
                case "totalbytes":
                    return _totalBytes;
                case "total packets":
                case "totalpackets":
                    return _totalPackets;
                default:
                    return string.Empty;
            }
        }

        #region INetflowReportRow Members


        public long TotalBytes
        {
            get { return _totalBytes; }
        }


        public long TotalPackets
        {
            get { return _totalPackets; }
        }
        #endregion
    }
}
