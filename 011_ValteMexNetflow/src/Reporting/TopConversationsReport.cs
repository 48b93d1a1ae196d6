/*
 * Builds the top-conversation partners of one IP sort value, runs the query once in the
 * constructor, and keeps byte and packet totals. The inner query unions the flows where the IP is
 * the source, grouped by destination, with the flows where it is the destination, grouped by
 * source. The outer query sums each partner across both halves and joins FlowCorrelation for
 * hostname and country. LoadFromDataReader adds every row read to the totals but keeps only the
 * first rowCount rows for display.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    public class TopConversationsReport : TopObjectsReport
    {
        long _totalBytes;
        long _totalPackets;

        private static readonly Log _log = new Log();
        readonly string _IPSort;


        #region Constructor
        public TopConversationsReport(int rowCount, FilterCollection filters, string IPSort)
        {
            _totalBytes = 0;
            _totalPackets = 0;
            _IPSort = IPSort;
            // In absolute percentage mode up to 100 rows are fetched, so the totals cover more
            // than the displayed rows: with rowCount 10, up to 100 rows are summed and 10 are
            // shown.
            int sqlRecordCount = (NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute) ? 100 : rowCount;

            try
            {
                using (SqlCommand cmd = new SqlCommand(CreateQuery(sqlRecordCount, filters)))
                {
                    // If the view check fails, no query runs and both totals stay 0.
                    if (TopObjectsReport.ViewExists(cmd.CommandText))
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
            catch(Exception e)
            {
                // The error is logged and rethrown, so callers still see the failure.
                _log.DebugFormat("Error creating TopConversationsReport: \"{0}\".", e.Message);
                throw;
            }    
        }

        protected TopConversationsReport() { }
        #endregion

        #region Query_Mgnt
        protected override string CreateQuery(int rowCount, FilterCollection filters)
        {
            StringBuilder query = new StringBuilder();
            StringBuilder innerQuery = new StringBuilder();
            // Single quotes are doubled because the IPSort value is embedded in the SQL as a
            // quoted literal.
            string safeIPSort = (_IPSort ?? string.Empty).Replace("'", "''");

            innerQuery.AppendFormat(" SELECT TOP {0} ", rowCount);
            innerQuery.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            innerQuery.Append("         DestIPSort AS IPSort ");
            // The literal "{0}" is left for FormatQueryForRetention to fill in.
            innerQuery.Append(" FROM {0}").Append(" ");
            if (filters.RequiresCorrelationJoin)
            {
                innerQuery.Append(filters.GetCorrelationJoin());
            }
            innerQuery.AppendFormat(" WHERE SourceIPSort='{0}' AND ", safeIPSort);
            innerQuery.Append(filters.FilterSQL);
            innerQuery.Append(" GROUP BY DestIPSort ");
            // TOP with this ORDER BY ranks by bytes, highest first. Each half is then summed
            // again per IPSort in the outer query.
            innerQuery.Append(" ORDER BY SUM(TotalBytes) DESC, DestIPSort ");
            innerQuery.Append(" \n UNION ALL \n ");

            innerQuery.AppendFormat(" SELECT TOP {0} ", rowCount);
            innerQuery.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            innerQuery.Append("         SourceIPSort AS IPSort ");
            innerQuery.Append(" FROM {0}").Append(" ");
            if (filters.RequiresCorrelationJoin)
            {
                innerQuery.Append(filters.GetCorrelationJoin());
            }
            // The second half covers the other direction, grouped by the sending IP, so a partner
            // can appear in both halves before the outer query sums it.
            innerQuery.AppendFormat(" WHERE DestIPSort='{0}' AND ", safeIPSort);
            innerQuery.Append(filters.FilterSQL);
            innerQuery.Append(" GROUP BY SourceIPSort ");
            innerQuery.Append(" ORDER BY SUM(TotalBytes) DESC, SourceIPSort ");

            query.Append(" SELECT TOP ").Append(rowCount);
            query.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            query.Append("      FlowStats.IPSort, CountryCode, Country, FullHostname AS Hostname ");
            query.Append("FROM ( ");
            query.Append(TimePeriodSettingsHelper.FormatQueryForRetention(innerQuery.ToString(), filters));
            query.Append(" ) AS FlowStats ");
            // The LEFT OUTER JOIN keeps partners that have no FlowCorrelation row; their hostname
            // and country come back as DBNull, which ToString turns into empty strings in
            // LoadFromDataReader.
            query.Append(" LEFT OUTER JOIN FlowCorrelation ON FlowCorrelation.IPAddressSort=FlowStats.IPSort ");
            query.Append(" GROUP BY FlowStats.IPSort, FullHostname, CountryCode, Country ");
            query.Append(" ORDER BY SUM(TotalBytes) DESC ");

            return query.ToString();
        }

        protected override void LoadFromDataReader(IDataReader reader, int rowCount)
        {
            int i = 0;
            while (reader.Read())
            {
                long bytes = Convert.ToInt64(reader["TotalBytes"]);
                _totalBytes += bytes;

                long packets = Convert.ToInt64(reader["TotalPackets"]);
                _totalPackets += packets;

                // Rows past rowCount still count toward the totals but are not added as report
                // rows.
                if (i < rowCount)
                {
                    string dnsName = reader["Hostname"].ToString();
                    string country = reader["Country"].ToString();
                    string countryCode = reader["CountryCode"].ToString();
                    string IPSort = reader["IPSort"].ToString();
                    Add(new ConversationReportRow(IPSort, dnsName, countryCode, country, bytes, packets));
                }
                i++;
            }
        }
        #endregion

        #region Properties

        public override long TotalPackets
        {
            get { return _totalPackets; }
        }
        public override long TotalBytes
        {
            get { return _totalBytes; }
        }
        #endregion
    }
}
