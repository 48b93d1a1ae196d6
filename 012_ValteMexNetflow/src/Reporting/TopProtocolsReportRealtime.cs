using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Netflow.Web;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// We want to return top X entities, which can include also Other/unknown ones.
    /// Other/unknown ones will be merged into one Other column.
    /// Report query is always in two parts first get the X most significant colums, 
    /// then all other items in the query report are merged as Other.
    /// </summary>
	public class TopProtocolsReportRealtime
	{
		/// <summary>
		/// Built in the constructor; its protocol IDs restrict the query and its order sets the
		/// column order.
		/// </summary>
		private TopProtocolsReport topReport;

		public TopProtocolsReportRealtime(int entitiesCount, FilterCollection filters)
		{
			topReport = new TopProtocolsReport(entitiesCount, filters);
		}

		public DataTable QueryRealTimeData(int entitiesCount, FilterCollection filters)
		{
			DataTable returnTable = null;

			try
			{
                // netflow DB query
                string reportQuery = CreateReportQuery(filters, GetTopEntitiesList(entitiesCount, filters));
			
				using(SqlCommand reportCommand = new SqlCommand(reportQuery))
				{
					using(SqlConnection reportConnection = DatabaseFunctions.OpenNewDatabaseConnection())
					{
						reportCommand.Connection = reportConnection;

						using(SqlDataReader rd = reportCommand.ExecuteReader())
						{
							FormattingHelper<INetflowReportRow>.Pivot(out returnTable, rd, "DT", "ProtocolName", "TotalBytes");
							// Columns are named by ProtocolName, so the top report rows must
							// return the same names for the reordering to find each column.
							ReportHelper.FixTableColumnOrder(returnTable, topReport, "ProtocolName");
						}
					}
				}
			}
			catch(Exception ex)
			{
                throw new Exception("Unable to create TopProtocolsReportRealtime.", ex);
			}

			return returnTable;
		}

        /// <summary>
		/// Gets query list of TopX entities
		/// </summary>
		/// <param name="rowCount"></param>
		/// <param name="filters"></param>
		/// <returns>Comma separated list of entites</returns>
		protected string GetTopEntitiesList(int rowCount, FilterCollection filters)
		{
            if (topReport == null)
            {
                throw new NullReferenceException("Top protocols report hasn't been created");
            }

			// filters are not necessary - summary and detail tables are same
			return FormattingHelper<INetflowReportRow>.FormatDelimitted(topReport, "Protocol");
		}


		/// <summary>
		/// Creates query which should be sent to Netflow db. 
		/// </summary>
		/// <param name="filters"></param>
		/// <param name="entitiesList">Comma separated list of entites which should be included in the report</param>
		/// <returns></returns>
		protected string CreateReportQuery(FilterCollection filters, string entitiesList)
		{
		
			StringBuilder query = new StringBuilder();
			StringBuilder subquery = new StringBuilder();

			subquery.Append(" select StartTime as DT, TotalBytes, TotalPackets, Protocol ");
			// Node 0 means all sources, read from NetflowSummary.
			if (filters.NetflowSource.NodeID != 0)
			{
				subquery.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
			}
			else
			{
				subquery.Append(" FROM NetflowSummary ");
			}

			if(filters.RequiresCorrelationJoin) 
				subquery.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "
					+ " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");

			subquery.Append(" WHERE ");
				
			if (filters.NetflowSource.NodeID != 0)
			{
				subquery.Append(filters.FilterSQL);
			}
			else
			{
				// The summary table has no NodeID condition to keep and names its time column
				// DateTime; the removed text must match exactly, including the two spaces.
				subquery.Append(filters.FilterSQL.Replace("AND  (NodeID=0) ", String.Empty).Replace("StartTime", "DateTime"));
			}

            // With 15-minute samples the value is multiplied by 1440 / 15 = 96, floored and
            // divided, so 10:44 falls in 10:30.
            string groupByFlowStatDateFieldSkeleton = String.Format("CAST( (FLOOR( CAST(FlowStats.DT AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(filters.Period));
			query.Append(" SELECT ");
			query.AppendFormat(" {0} AS DT, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, ", 
                groupByFlowStatDateFieldSkeleton);
			query.Append(" FlowStats.Protocol, TransportProtocols.ProtocolName FROM ( ");
            query.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(subquery.ToString(), filters));
			query.Append(" ) AS FlowStats ");
			query.Append(" LEFT OUTER JOIN TransportProtocols ON TransportProtocols.ProtocolID = FlowStats.Protocol ");

			// With an empty list no restriction is added and all protocols are reported.
			if(!String.IsNullOrEmpty(entitiesList))
			{
				query.AppendFormat(" where FlowStats.Protocol in ( {0} ) ", entitiesList);
			}

			query.AppendFormat(" GROUP BY {0}, FlowStats.Protocol, TransportProtocols.ProtocolName ", groupByFlowStatDateFieldSkeleton);
			// Ordering by DT keeps rows of one slot together, which Pivot needs.
			query.Append(" ORDER BY DT, SUM(TotalBytes) DESC ");

			return query.ToString();
		}
	}
}
