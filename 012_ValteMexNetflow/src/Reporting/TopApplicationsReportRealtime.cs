/*
 * Builds a time-series table of traffic bytes per application for a realtime chart. The
 * constructor creates a TopApplicationsReport, which decides which ports appear. QueryRealTimeData
 * joins that report's PORT values into a list and builds a SQL query that counts each flow under
 * both its source and its destination port. The query buckets rows into sample-minute intervals
 * and keeps only the listed ports. The reader is then pivoted by interval and service name, and
 * the columns are reordered against the same top report.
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
    public class TopApplicationsReportRealtime
    {

        /// <summary>
        /// Top-N report whose rows supply the port list and the reference order for the pivoted
        /// columns; it is set once in the constructor.
        /// </summary>
        private TopApplicationsReport topReport;
        

        public TopApplicationsReportRealtime(int entitiesCount, FilterCollection filters)
        {
            // create a report that we can query for the proper entities.
            topReport = new TopApplicationsReport(entitiesCount, filters);

        }

        /// <summary>
        /// The port list comes from the report built in the constructor, not from entitiesCount.
        /// Any failure while building or running the query is rethrown wrapped with the report
        /// name.
        /// </summary>
        public DataTable QueryRealTimeData(int entitiesCount, FilterCollection filters)
        {
            DataTable result = null;

            try
            {
                // here we will use pivot the result into columns
                string entitiesList = GetTopEntitiesList(entitiesCount, filters);

                string query = CreateReportQuery(filters, entitiesList);

                // The reader, connection and command are disposed in reverse order even if
                // execution throws.
                using (SqlCommand cmd = new SqlCommand(query))
                {
                    using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
                    {
                        cmd.Connection = conn;

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            // load the query results into a table
                            FormattingHelper<INetflowReportRow>.Pivot(out result, reader, "DT", "ServiceName", "TotalBytes");
                            // Pivot is given DT as the row key, ServiceName as the column key and
                            // TotalBytes as the value, and the result is then reordered against
                            // the top report by ServiceName.
                            ReportHelper.FixTableColumnOrder(result, topReport, "ServiceName");

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to create TopApplicationsReportRealtime.", ex);
            }

            return result;
        }

        private void FixColumnOrder(DataTable table)
        {
            foreach (INetflowReportRow row in (TopObjectsReport)topReport)
            {
            }

        }

        /// <summary>
        /// Both parameters are ignored, and the PORT field of the constructor's report is joined by
        /// FormatDelimitted; an empty string makes CreateReportQuery skip the port filter.
        /// </summary>
        protected string GetTopEntitiesList(int rowCount, FilterCollection filters)
        {
           
                return FormattingHelper<INetflowReportRow>.FormatDelimitted(topReport, "PORT");
          
        }

        /// <summary>
        /// The inner UNION ALL emits each flow twice, once under SourcePort and once under
        /// DestPort, so a flow between two listed ports adds its bytes to both.
        /// </summary>
        protected string CreateReportQuery(FilterCollection filters, string entitiesList)
        {
            StringBuilder sqlreport = new StringBuilder();

            StringBuilder sqlchild = new StringBuilder();


            sqlchild.Append(" select StartTime as DT, SourcePort as Port, TotalBytes, TotalPackets ");

            // A nonzero NodeID reads the per-node table NetflowDetail_<NodeID>; NodeID 0 reads
            // NetflowSummary instead.
            if (filters.NetflowSource.NodeID != 0)
            {
                sqlchild.AppendFormat(" FROM NetflowDetail_{0}", filters.NetflowSource.NodeID);
            }
            else
            {
                sqlchild.Append(" FROM NetflowSummary");
            }


            // The FlowCorrelation joins, aliased SourceCorrelation and DestCorrelation, are added
            // only when the filters ask for them.
            if (filters.RequiresCorrelationJoin) sqlchild.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");

            // Rows with port 0 are dropped, and only protocols 6 and 17 (TCP and UDP) are kept.
            sqlchild.Append(" WHERE (SourcePort <> 0) AND ");
            // The trailing AND means FilterSQL must supply a condition here.
            sqlchild.Append(" (Protocol=6 OR Protocol=17) AND ");
            
            if (filters.NetflowSource.NodeID != 0)
            {
                sqlchild.Append(filters.FilterSQL);
            }
            else
            {
                // For the summary table the exact text "AND  (NodeID=0) ", with two spaces, is
                // removed from the filter, and StartTime is renamed to DateTime inside it.
                sqlchild.Append(filters.FilterSQL.Replace("AND  (NodeID=0) ", string.Empty).Replace("StartTime", "DateTime"));
            }

            // Second half of the union: the same flows, keyed by destination port.
            sqlchild.Append(" UNION ALL ");


            sqlchild.Append(" select StartTime as DT, DestPort as Port, TotalBytes, TotalPackets ");

            if (filters.NetflowSource.NodeID != 0)
            {
                sqlchild.AppendFormat(" FROM NetflowDetail_{0} ", filters.NetflowSource.NodeID);
            }
            else
            {
                sqlchild.Append(" FROM NetflowSummary ");
            }

            if (filters.RequiresCorrelationJoin) sqlchild.Append(" LEFT OUTER JOIN FlowCorrelation AS SourceCorrelation ON SourceIPSort=SourceCorrelation.IPAddressSort  LEFT OUTER JOIN FlowCorrelation AS DestCorrelation ON DestIPSort=DestCorrelation.IPAddressSort ");

            sqlchild.Append(" WHERE (DestPort <> 0) AND ");
            sqlchild.Append(" (Protocol=6 OR Protocol=17) AND ");
            if (filters.NetflowSource.NodeID != 0)
            {
                sqlchild.Append(filters.FilterSQL);
            }
            else
            {
                sqlchild.Append(filters.FilterSQL.Replace("AND  (NodeID=0) ", string.Empty).Replace("StartTime", "DateTime"));
            }

            // build query to aggregate into intervals of length sampleMinutes
            string dt = String.Format("CAST( (FLOOR( CAST(FlowStats.DT AS float) * (1440 / {0}) ) / (1440 / {0}))  AS smalldatetime) ", OrionWebHelper.GetSampleMinutes(filters.Period));

            // The dt expression snaps DT down to its interval. With 5 sample minutes there are
            // 1440/5 = 288 slots a day, so 10:07 (0.4215 days × 288 = 121.4, floored to 121,
            // divided by 288) becomes 10:05. The same expression is repeated in GROUP BY.
            sqlreport.AppendFormat(" select {0} AS DT, FlowStats.Port, SUM(FlowStats.TotalBytes) as TotalBytes, ServicePorts.ServiceName from ( ", dt);
            // The raw union goes through TransformSimpleSQLForSummary before it is wrapped as the
            // FlowStats derived table.
            sqlreport.Append(TimePeriodSettingsHelper.TransformSimpleSQLForSummary(sqlchild.ToString(), filters));

            sqlreport.Append(" ) AS FlowStats ");

            // The left join keeps ports that have no ServicePorts entry, giving them a null
            // ServiceName.
            sqlreport.Append(" LEFT OUTER JOIN ServicePorts ON ServicePorts.Port = FlowStats.Port ");

            // Ports are inserted unquoted, as numbers.
            if (!String.IsNullOrEmpty(entitiesList)) sqlreport.AppendFormat(" where FlowStats.Port in ( {0} ) ", entitiesList);
            sqlreport.AppendFormat(" group by {0}, FlowStats.Port, ServicePorts.ServiceName ", dt);

            // Within each interval, services are ordered by summed bytes, largest first.
            sqlreport.Append(" order by DT, SUM(TotalBytes) desc ");

            return sqlreport.ToString();
        }
    }
}
