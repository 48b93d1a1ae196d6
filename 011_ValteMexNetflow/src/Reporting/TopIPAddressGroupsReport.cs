/*
 * Builds and loads a ranking of IP address groups by traffic. For each group it adds up the bytes
 * and packets of flows matched to the group as destination and as source. The public constructor
 * builds the query with CreateQuery, runs it only when ViewExists accepts the text, and passes the
 * reader to LoadFromDataReader, which adds rows and accumulates the totals returned by TotalBytes
 * and TotalPackets. Under absolute percentages the query fetches up to 100 groups while only
 * rowCount rows are added, so the totals cover more traffic than the listed rows.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    public class TopIPAddressGroupsReport : TopObjectsReport 
    {
        private static readonly Log _log = new Log();
        private long _totalBytes;
        private long _totalPackets;

        public TopIPAddressGroupsReport(int rowCount, FilterCollection filters)
        {
            _totalBytes = 0;
            _totalPackets = 0;

            // For example, rowCount 10 with absolute percentages queries TOP 100, so the totals
            // span up to 100 groups; otherwise both limits are 10.
            int top = NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute ? 100 : rowCount;

            try
            {
                using (SqlCommand cmd = new SqlCommand(CreateQuery(top, filters)))
                {
                    if (ViewExists(cmd.CommandText))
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
            catch (Exception ex)
            {
                // Logs at debug level and rethrows, so callers still receive the original
                // exception.
                _log.DebugFormat("Error creating TopIPAddressGroupsReport: \"{0}\".", ex.Message);
                throw;
            }
        }

		/// <summary>
		/// For derived reports; it runs no query and leaves the totals at zero.
		/// </summary>
		protected TopIPAddressGroupsReport()
		{
		}

        /// <summary>
        /// rowCount is the TOP limit in each half and in the outer query. Each half is cut before
        /// the outer sum, so a group's total can miss a half in which it ranked below rowCount.
        /// </summary>
        protected override string CreateQuery(int rowCount, FilterCollection filters)
        {
            StringBuilder sbInner = new StringBuilder();
            StringBuilder sbInnerQuery = new StringBuilder();
                      
            // Destination ip address group
            sbInnerQuery.AppendFormat(" SELECT TOP {0} ", rowCount);
            sbInnerQuery.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            sbInnerQuery.Append("         Groups.IPAddressGroupID AS IPAddressGroupID ");
            // {0} stays a literal placeholder that FormatQueryForRetention fills.
            sbInnerQuery.Append(" FROM {0}").Append(" ");
            sbInnerQuery.Append(filters.GetGroupsJoin(GropJoinType.SimpleDest));
            sbInnerQuery.Append(" WHERE Groups.IPAddressGroupID <> 0 AND ").Append(filters.FilterSQL);
            sbInnerQuery.Append(" GROUP BY Groups.IPAddressGroupID ");
            // TOP is applied after this order, so each half keeps the groups with the largest byte
            // counts.
            sbInnerQuery.Append(" ORDER BY SUM(TotalBytes) DESC ");

            sbInnerQuery.Append(" \n UNION ALL \n ");

            // Source ip address group
            sbInnerQuery.AppendFormat(" SELECT TOP {0} ", rowCount);
            sbInnerQuery.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            sbInnerQuery.Append("         Groups.IPAddressGroupID AS IPAddressGroupID ");
            sbInnerQuery.Append(" FROM {0}").Append(" ");
            sbInnerQuery.Append(filters.GetGroupsJoin(GropJoinType.SimpleSource));
            sbInnerQuery.Append(" WHERE Groups.IPAddressGroupID <> 0 AND ");
            // Skips flows whose SourceIPSort lies between the joined group's IPRangeStart and
            // IPRangeEnd.
            sbInnerQuery.Append(" (SourceIPSort NOT BETWEEN Groups.IPRangeStart AND Groups.IPRangeEnd) AND ");
            sbInnerQuery.Append(filters.FilterSQL);
            sbInnerQuery.Append(" GROUP BY Groups.IPAddressGroupID ");
            sbInnerQuery.Append(" ORDER BY SUM(TotalBytes) DESC ");

            sbInner.Append(" SELECT TOP ").Append(rowCount);
            sbInner.Append(" SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets,");
            sbInner.Append("      FlowStats.IPAddressGroupID, IPAddressGroups.IPAddressGroupName FROM ( ");
            sbInner.Append(TimePeriodSettingsHelper.FormatQueryForRetention(sbInnerQuery.ToString(),filters));
            sbInner.Append(" ) AS FlowStats ");
            // The left join keeps groups that have no IPAddressGroups row, giving them a NULL
            // name.
            sbInner.Append(" LEFT OUTER JOIN IPAddressGroups ON IPAddressGroups.IPAddressGroupID = FlowStats.IPAddressGroupID ");
            sbInner.Append(" GROUP BY FlowStats.IPAddressGroupID, IPAddressGroups.IPAddressGroupName ");
            sbInner.Append(" ORDER BY SUM(TotalBytes) DESC ");

            return sbInner.ToString();
        }

        /// <summary>
        /// Every row adds to the totals, but only the first rowCount rows become report rows; a
        /// NULL group name becomes empty text through DBNull.ToString.
        /// </summary>
        protected override void LoadFromDataReader(System.Data.IDataReader reader, int rowCount)
        {
            int i = 0;
            while (reader.Read())
            {
                long totalBytes = Convert.ToInt64(reader["TotalBytes"]);
                _totalBytes += totalBytes;
                long totalPackets = Convert.ToInt64(reader["TotalPackets"]);
                _totalPackets += totalPackets;

                if (i < rowCount)
                {
                    Add(new IPAddressGroupReportRow(Convert.ToInt64(reader["IPAddressGroupID"]), reader["IPAddressGroupName"].ToString(), totalBytes, totalPackets));
                }

                i++;
            }
        }

        /// <summary>
        /// Gets total packet count for all IP Address Groups.
        /// </summary>
        /// <value>The total packet count.</value>
        public override long TotalPackets
        {
            get
            {
                // Includes rows read beyond rowCount, not only the rows that were added.
                return _totalPackets;
            }
        }

        /// <summary>
        /// Gets total byte count for all IP Address Groups.
        /// </summary>
        /// <value>The total byte count.</value>
        public override long TotalBytes
        {
            get
            {
                // Includes rows read beyond rowCount, not only the rows that were added.
                return _totalBytes;
            }
        }
    }
}
