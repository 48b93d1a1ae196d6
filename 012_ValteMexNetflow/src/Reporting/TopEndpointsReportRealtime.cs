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
	public class TopEndpointsReportRealtime
	{
		/// <summary>
		/// Built with the same rx and tx flags, so the top list and the detail query count the same
		/// traffic direction.
		/// </summary>
		private TopEndpointsReport topReport;
		/// <summary>
		/// tx counts traffic by source address; rx counts it by destination address.
		/// </summary>
		private bool tx;
		private bool rx;
		
		public TopEndpointsReportRealtime(int entitiesCount, FilterCollection filters, bool rx, bool tx)
		{
			topReport = new TopEndpointsReport(entitiesCount, filters, rx, tx);
			this.rx = rx;
			this.tx = tx;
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
							// Columns are named by IPSort, so addresses without a hostname, or with the
							// same one, keep a column each.
							FormattingHelper<INetflowReportRow>.Pivot(out returnTable, rd, "DT", "IPSort", "TotalBytes");
							// Reorders columns to match the rank in the top report.
							ReportHelper.FixTableColumnOrder(returnTable, topReport, "IPSort");
						}
					}
				}
			}
			catch(Exception ex)
			{
                throw new Exception("Unable to create TopEndpointsReportRealtime.", ex);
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
            return FormattingHelper<INetflowReportRow>.FormatDelimitted(topReport, "IPSort");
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

			if(tx)
			{
				subquery.Append(" select StartTime as DT, TotalBytes, TotalPackets, SourceIPSort AS IPSort ");

				// Node 0 means all sources, read from NetflowSummary instead of a per-node detail
				// table.
				if (filters.NetflowSource.NodeID != 0)
				{
					subquery.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
				}
				else
				{
					subquery.Append(" FROM NetflowSummary ");
				}

				if (filters.RequiresCorrelationJoin)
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
					// DateTime, so the filter text is rewritten. The removed text must match
					// exactly, including the two spaces.
					subquery.Append(filters.FilterSQL.Replace("AND  (NodeID=0) ", String.Empty).Replace("StartTime", "DateTime"));
				}

				// When both directions are wanted, each flow is counted once for its source and
				// once for its destination.
				if(rx) subquery.Append(" UNION ALL ");
			}

			// If neither rx nor tx is set the subquery is empty and the query built from it is not
			// valid.
			if(rx)
			{
				subquery.Append(" select StartTime as DT, TotalBytes, TotalPackets, DestIPSort AS IPSort ");

				if (filters.NetflowSource.NodeID != 0)
				{
					subquery.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
				}
				else
				{
					subquery.Append(" FROM NetflowSummary ");
				}

				if (filters.RequiresCorrelationJoin)
					subquery.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "
						+ " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");

				subquery.Append(" WHERE ");
				
				if (filters.NetflowSource.NodeID != 0)
				{
					subquery.Append(filters.FilterSQL);
				}
				else
				{
					// The same rewrite as ReportHelper.CorrectSummaryFilter, written out here
					// again.
					subquery.Append(filters.FilterSQL.Replace("AND  (NodeID=0) ", String.Empty).Replace("StartTime", "DateTime"));
				}
			}

            string groupByFlowStatDateFieldSkeleton = String.Format("CAST( (FLOOR( CAST(FlowStats.DT AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(filters.Period));
			query.Append(" SELECT ");
			query.AppendFormat(" {0} AS DT, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, ", 
                groupByFlowStatDateFieldSkeleton);
			// Hostname comes from an outer join, so addresses with no correlation row give a NULL
			// hostname.
			query.Append(" FlowStats.IPSort AS IPSort, FlowCorrelation.FullHostname AS Hostname FROM ( ");
            query.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(subquery.ToString(), filters));
			query.Append(" ) AS FlowStats ");
			query.Append(" LEFT OUTER JOIN FlowCorrelation ON FlowCorrelation.IPAddressSort = FlowStats.IPSort ");

			if(!String.IsNullOrEmpty(entitiesList))
			{
				// The list holds IPSort values taken from the top report rows.
				query.AppendFormat(" where FlowStats.IPSort in ( {0} ) ", entitiesList);
			}

			query.AppendFormat(" GROUP BY {0}, FlowStats.IPSort, FlowCorrelation.FullHostname ", groupByFlowStatDateFieldSkeleton);
			query.Append(" order by DT, SUM(TotalBytes) desc ");

			return query.ToString();
		}
	}
}
