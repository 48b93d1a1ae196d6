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
	public class TopTypesOfServiceReportRealtime
	{
		/// <summary>
		/// Built in the constructor; gives the ToSID list used to restrict the query.
		/// </summary>
		private TopTypesOfServiceReport topReport;

		public TopTypesOfServiceReportRealtime(int entitiesCount, FilterCollection filters)
		{
			topReport = new TopTypesOfServiceReport(entitiesCount, filters);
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
							// Columns are keyed by ToSName rather than the ID; the query sums ToS values
							// with the same name, or with no name, into one row per slot, so that
							// column holds their total.
							FormattingHelper<INetflowReportRow>.Pivot(out returnTable, rd, "DT", "ToSName", "TotalBytes");
						}
					}
				}
			}
			catch(Exception ex)
			{
                throw new Exception("Unable to create TopToSReportRealtime.", ex);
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
            // Guards the field, which the constructor always sets, so this only matters if that
            // changes.
            if (topReport == null)
            {
                throw new NullReferenceException("Top protocols report hasn't been created");
            }

			// filters are not necessary - summary and detail tables are same
            return FormattingHelper<INetflowReportRow>.FormatDelimitted(topReport, "ToSID");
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
			
			subquery.Append(" select StartTime as DT, TotalBytes, TotalPackets, ToS ");
			subquery.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
			// The correlation tables are joined only when the filter text refers to them.
			if(filters.RequiresCorrelationJoin) 
				subquery.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "
					+ " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");

			subquery.Append(" WHERE ");
				
			subquery.Append(filters.FilterSQL); 

            // Rounds DT down to the sample slot: with 5-minute samples 1440 / 5 = 288 slots a day,
            // so 10:07 falls in 10:05.
            string groupByFlowStatDateFieldSkeleton = String.Format("CAST( (FLOOR( CAST(FlowStats.DT AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(filters.Period));

			query.Append(" SELECT ");
			query.AppendFormat(" {0} AS DT, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets, ", 
                groupByFlowStatDateFieldSkeleton);
			query.Append("      MIN(FlowStats.ToS) AS ToS, TypesOfService.ToSName FROM ( ");
            query.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(subquery.ToString(), filters));
			query.Append(" ) AS FlowStats ");
			query.Append(" LEFT OUTER JOIN TypesOfService ON TypesOfService.ToSID = FlowStats.ToS ");

			// With an empty list no restriction is added and all ToS values appear.
			if(!String.IsNullOrEmpty(entitiesList))
			{
				query.AppendFormat(" where FlowStats.ToS in ( {0} ) ", entitiesList);
			}

			query.AppendFormat(" GROUP BY {0}, TypesOfService.ToSName ", groupByFlowStatDateFieldSkeleton);
			// Ordering by DT keeps rows of one slot together, which Pivot needs.
			query.Append(" ORDER BY DT, SUM(TotalBytes) DESC ");

			return query.ToString();
		}
	}
}
