using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ValteMex.Netflow.Web;
using ValteMex.Orion.Common;
using System.Data.SqlTypes;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// We want to return top X entities, which can include also Other/unknown ones.
    /// Other/unknown ones will be merged into one Other column.
    /// Report query is always in two parts first get the X most significant colums, 
    /// then all other items in the query report are merged as Other.
    /// </summary>
	public class TopIPAddressGroupsReportRealtime
	{
		/// <summary>
		/// Built once in the constructor; its rows fix both the group IDs kept in the query and the
		/// final column order and names.
		/// </summary>
		private TopIPAddressGroupsReport topReport;

        public TopIPAddressGroupsReportRealtime(int rowCount, FilterCollection filters)
        {
            topReport = new TopIPAddressGroupsReport(rowCount, filters);
        }

		public DataTable QueryRealTimeData(int entitiesCount, FilterCollection filters)
		{
			DataTable returnTable = null;

			try
			{
				// netflow DB query
				string reportQuery = this.CreateReportQuery(filters, this.GetTopEntitiesList(entitiesCount, filters));
			
				using(SqlCommand reportCommand = new SqlCommand(reportQuery))
				{
					using(SqlConnection reportConnection = DatabaseFunctions.OpenNewDatabaseConnection())
					{
						reportCommand.Connection = reportConnection;
						reportCommand.CommandTimeout = 180; // 3 minutes

						using(SqlDataReader rd = reportCommand.ExecuteReader())
						{
							// Pivot makes one row per DT and one column per distinct
							// IPAddressGroupID value, so the columns are named by ID until renamed
							// below.
							FormattingHelper<INetflowReportRow>.Pivot(out returnTable, rd, "DT", "IPAddressGroupID", "TotalBytes");
							// Must run before the renaming loop, because it looks columns up by
							// the ID text that Pivot gave them.
							ReportHelper.FixTableColumnOrder(returnTable, topReport, "IPAddressGroupID");

                            // fix column names - to ensure that columns have unique names
                            Dictionary<string, int> countedGroupNames = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
                            // Two groups may share a name; the first keeps the plain name and
                            // later ones get " (2)", " (3)" and so on, since DataTable column
                            // names must be unique, compared here without regard to case.
                            foreach (INetflowReportRow row in topReport)
                            {
                                string ipAddGropID = row.GetValue("IPAddressGroupID").ToString();
                                string ipAddGroupName = row.GetValue("IPAddressGroupName").ToString();
                                // Null if the pivot produced no column for this ID, for example
                                // when the group had no traffic in the period; the rename below
                                // then throws and the error is wrapped as the report failure.
                                DataColumn iPAddGroupColumn = returnTable.Columns[ipAddGropID];

                                if (countedGroupNames.ContainsKey(ipAddGroupName))
                                {
                                    iPAddGroupColumn.ColumnName = string.Format("{0} ({1})", ipAddGroupName, countedGroupNames[ipAddGroupName]);
                                    countedGroupNames[ipAddGroupName]++;
                                }
                                else
                                {
                                    iPAddGroupColumn.ColumnName = ipAddGroupName;
                                    // Starts at 2 so the second group with this name becomes "Name
                                    // (2)".
                                    countedGroupNames[ipAddGroupName] = 2;
                                }
                            }

						}
					}
				}
			}
			catch(Exception ex)
			{
                // Every failure, including query and rename errors, is rethrown with this message
                // and the original kept as the inner exception.
                throw new Exception("Unable to create TopIPAddressGroupsReportRealtime.", ex);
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
			// filters are not necessary - summary and detail tables are same
            return FormattingHelper<INetflowReportRow>.FormatDelimitted(topReport, "IPAddressGroupID");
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

            subquery.Append(" select StartTime as DT, TotalBytes, TotalPackets, ");
            // The first branch counts each flow under its destination group and the second under
            // its source group, so a flow whose two ends both fall in groups is counted once for
            // each.
            subquery.Append("         DestCorrelation.IPAddressGroupID AS IPAddressGroupID ");
            subquery.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
            subquery.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "
                + " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            // Rows with group 0 are dropped; NULL from an unmatched join also fails the comparison
            // and is dropped.
            subquery.Append(" WHERE DestCorrelation.IPAddressGroupID <> 0 AND ").Append(filters.FilterSQL);
            subquery.Append(" UNION ALL ");
            subquery.Append(" select StartTime as DT, TotalBytes, TotalPackets, ");
            subquery.Append("         SourceCorrelation.IPAddressGroupID AS IPAddressGroupID ");
            subquery.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
            subquery.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort "
                + " LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");
            subquery.Append(" WHERE SourceCorrelation.IPAddressGroupID <> 0 AND ").Append(filters.FilterSQL);

            // Rounds DT down to the sample slot: a day has 1440 minutes, so with 5-minute samples
            // the value is multiplied by 288, floored and divided back, putting 10:07 into 10:05.
            // Both are whole numbers, so the division is integer division, and sample sizes that
            // do not divide 1440 evenly give slots of a slightly different length.
            string groupByFlowStatDateFieldSkeleton = string.Format("CAST( (FLOOR( CAST(FlowStats.DT AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ",
                OrionWebHelper.GetSampleMinutes(filters.Period));

            query.AppendFormat(" select {0} AS DT, SUM(FlowStats.TotalBytes) as TotalBytes, ", groupByFlowStatDateFieldSkeleton);
            query.Append("      FlowStats.IPAddressGroupID, IPAddressGroups.IPAddressGroupName FROM ( ");
            query.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(subquery.ToString(), filters));
            query.Append(" ) AS FlowStats ");
            query.Append(" LEFT OUTER JOIN IPAddressGroups ON IPAddressGroups.IPAddressGroupID = FlowStats.IPAddressGroupID ");

            // With an empty list no filter is added and every group is returned.
            if(!String.IsNullOrEmpty(entitiesList))
			{
				query.AppendFormat(" where FlowStats.IPAddressGroupID in ( {0} ) ", entitiesList);
			}

			query.AppendFormat(" group by {0}, FlowStats.IPAddressGroupID, IPAddressGroups.IPAddressGroupName ", groupByFlowStatDateFieldSkeleton);
			// Ordering by DT keeps equal keys together, which Pivot needs to start a new row each
			// time the key changes.
			query.Append(" order by DT, SUM(TotalBytes) desc ");

			return query.ToString();
		}
	}
}
