/*
 * Produces a time-series table of traffic bytes per country for a realtime chart. The constructor
 * builds a TopCountriesReport with the same rx and tx flags and keeps the flags. QueryRealTimeData
 * takes that report's quoted CountryCode values and queries the node's detail table, charging
 * transmitted traffic to the source country and received traffic to the destination country. Rows
 * are bucketed into sample-minute intervals and pivoted into one column per country, ordered
 * against the top report.
 */
using ValteMex.Netflow.Web;
using ValteMex.Orion.Common;
using ValteMex.Logging;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace ValteMex.Netflow.Reporting
{
	/// <summary>
	/// Although it derives from TopCountriesReport, the entity list and column order come from the
	/// separate topReport instance.
	/// </summary>
	public class TopCountriesReportRealtime: TopCountriesReport
	{
        /// <summary>
        /// Separate report whose rows fix which countries are queried and the column order.
        /// </summary>
        private TopCountriesReport topReport;
        /// <summary>
        /// rx adds the destination-country half of the query.
        /// </summary>
        private bool rx;
        /// <summary>
        /// tx adds the source-country half of the query.
        /// </summary>
        private bool tx;

        public TopCountriesReportRealtime(int entitiesCount, FilterCollection filters, bool rx, bool tx)
        {
            // Passing the same flags keeps the top list and the time series counting the same
            // traffic direction.
            topReport = new TopCountriesReport(entitiesCount, filters, rx, tx);
            this.rx = rx;
            this.tx = tx;
        }

        public DataTable QueryRealTimeData(int entitiesCount, FilterCollection filters)
		{
            DataTable result = null;

			try
			{
                // The entity list is built first and throws NullReferenceException if topReport is
                // missing.
                string query = CreateReportQuery(filters,  GetTopEntitiesList(entitiesCount, filters));

                
                using (SqlCommand cmd = new SqlCommand(query))
				{
                    using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
                    {
                        cmd.Connection = conn;

                        // execute report query
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            // load the query results into a table
                            FormattingHelper<INetflowReportRow>.Pivot(out result, reader, "DT", "Country", "TotalBytes");
                            // Pivot uses DT, Country and TotalBytes as row key, column key and
                            // value; columns are then reordered by Country against topReport.
                            ReportHelper.FixTableColumnOrder(result, topReport, "Country");
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// Any failure is rethrown wrapped with the report name.
				throw new Exception("Unable to create TopCountriesReportRealtime.", ex); 
			}

			return result;

		}

        /// <summary>
        /// rowCount and filters are ignored; codes are wrapped in single quotes because CountryCode
        /// is compared as text.
        /// </summary>
        protected string GetTopEntitiesList(int rowCount, FilterCollection filters)
        {
            if (topReport == null)
            {
                throw new NullReferenceException("Top protocols report hasn't been created");
            }

            return FormattingHelper<INetflowReportRow>.FormatDelimitted(topReport, "CountryCode", "'");
        }

        protected string CreateReportQuery(FilterCollection filters, string entitiesList)
        {
            StringBuilder sqlreport = new StringBuilder();

            // build query to aggregate into intervals of length sampleMinutes
            string dt = String.Format("CAST( (FLOOR( CAST(FlowStats.DT AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(filters.Period));


            sqlreport.Append(" SELECT ");
            sqlreport.Append(" " + dt + " AS DT, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, ");
            sqlreport.Append(" CountryCode, Country FROM ( ");
            
            StringBuilder sqlchild = new StringBuilder();


            // tx takes the country from SourceCorrelation, the sender's side.
            if (tx)
            {
                sqlchild.Append(" select StartTime as DT, TotalBytes, TotalPackets, ");
                sqlchild.Append(" SourceCorrelation.CountryCode AS CountryCode, SourceCorrelation.Country AS Country ");

                // Unlike the applications report, the per-node NetflowDetail table is always read,
                // with no summary fallback.
                sqlchild.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
                // Both correlation joins are always added, since the select needs one of them and
                // FilterSQL may refer to either.
                sqlchild.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
                sqlchild.Append(" WHERE ");
                sqlchild.Append(filters.FilterSQL);

                // UNION ALL is added only when both halves are present, so with rx and tx set each
                // flow counts once for each of its two countries.
                if (rx)
                {
                    sqlchild.Append(" UNION ALL ");
                }

            }

            if (rx)
            {
                sqlchild.Append(" select StartTime as DT, TotalBytes, TotalPackets, ");
                sqlchild.Append(" DestCorrelation.CountryCode AS CountryCode, DestCorrelation.Country AS Country ");
                sqlchild.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
                sqlchild.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
                sqlchild.Append(" WHERE ");
                sqlchild.Append(filters.FilterSQL);
            }


            sqlreport.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sqlchild.ToString(), filters));

            sqlreport.Append(" ) AS FlowStats ");

            // An empty list from the top report removes the country filter.
            if (!String.IsNullOrEmpty(entitiesList)) sqlreport.AppendFormat(" where FlowStats.CountryCode in ( {0} ) ", entitiesList);
            // Grouping by Country alongside CountryCode lets the name be selected without
            // aggregating it.
            sqlreport.AppendFormat(" GROUP BY {0}, FlowStats.CountryCode, FlowStats.Country  ",dt);
            sqlreport.Append(" order by DT, SUM(TotalBytes) desc ");

            return sqlreport.ToString();

        }
    }
}
