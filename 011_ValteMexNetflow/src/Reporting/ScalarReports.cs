using System;
using System.Text;
using ValteMex.Netflow.Reporting.DAL;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    public class ScalarReports
    {
        /// <summary>
        /// Static-only class. The private constructor prevents instances.
        /// </summary>
        private ScalarReports() { }

        /// <summary>
        /// Returns the total number of bytes transferred that match the in the given filter.
        /// </summary>
        public static long GetTotalBytes(FilterCollection filters)
        {
            return GetTotalBytes(filters, string.Empty);
        }

        /// <summary>
        /// Returns the total number of packets transferred that match the in the given filter.
        /// </summary>
        public static long GetTotalPackets(FilterCollection filters)
        {
            return GetTotalPackets(filters, string.Empty);
        }

        /// <summary>
        /// Returns the total number of bytes transferred that match the in the given filter.
        /// </summary>
        /// <param name="addlFilterSQL">Any additional filter SQL to be used in constructing the where clause.</param>
        public static long GetTotalBytes(FilterCollection filters, string addlFilterSQL)
        {
            object o = LookupFunctionsDAL.GetDBScalar(BuildTotalBytesQuery(filters, addlFilterSQL));

            // SUM over no rows returns NULL, which is reported as 0.
            if (o is DBNull) { return 0; }
            return Convert.ToInt64(o);
        }

        /// <summary>
        /// Returns the total number of packets transferred that match the in the given filter.
        /// </summary>
        /// <param name="addlFilterSQL">Any additional filter SQL to be used in constructing the where clause.</param>
        public static long GetTotalPackets(FilterCollection filters, string addlFilterSQL)
        {
             object o = LookupFunctionsDAL.GetDBScalar(BuildTotalPacketsQuery(filters, addlFilterSQL));

             if (o is DBNull) { return 0; }
             return Convert.ToInt64(o);
        }

        /// <summary>
        /// This function builds a query that calculates the number of bytes transferred for all sources
        /// for a single node. The output stream of each of the NetFlowIn-x and NetFlowOut-x tables is
        /// unioned and then summed to return a total number bytes transferred for each element.
        /// </summary>
        /// <param name="addlFilterSQL">Any additional filter SQL to be used in constructing the where clause.</param>
        protected static string BuildTotalBytesQuery(FilterCollection filters, string addlFilterSQL)
        {
            StringBuilder sbInner = new StringBuilder();
            StringBuilder sbOuter = new StringBuilder();

            // {0} is filled with the source table by the retention helper. The doubled braces
            // produce a literal {1}, which later receives the dynamic content.
            sbInner.Append("SELECT SUM(TotalBytes) AS TotalBytes FROM {0} ");
            if (filters.RequiresCorrelationJoin)
            {
                sbInner.Append(filters.GetCorrelationJoin());
            }
            sbInner.Append(" WHERE ");
            // Extra SQL is added before the filter SQL and joined with AND, so it must be a
            // complete boolean expression.
            if (!string.IsNullOrEmpty(addlFilterSQL))
            {
                sbInner.Append(addlFilterSQL)
                    .Append(" AND ");
            }
            // FilterSQL must be non-empty, otherwise the WHERE clause ends with nothing after it.
            sbInner.AppendFormat("{0} {{1}}", filters.FilterSQL);

            sbOuter.Append(" SELECT SUM(TotalBytes) AS TotalBytes FROM ( ");
            // The per-table sums are unioned and then summed again, so totals from detail and
            // summary tables are added together.
            sbOuter.Append(TimePeriodSettingsHelper.FormatQueryForRetentionExtended(sbInner.ToString(), filters));
            sbOuter.Append(" ) AS FlowStats ");
            return sbOuter.ToString();
        }

        /// <summary>
        /// This function builds a query that calculates the number of packets transferred for all sources
        /// for a single node. The output stream of each of the NetFlowIn-x and NetFlowOut-x tables is
        /// unioned and then summed to return a total number packets transferred for each element.
        /// </summary>
        /// <param name="addlFilterSQL">Any additional filter SQL to be used in constructing the where clause.</param>
        protected static string BuildTotalPacketsQuery(FilterCollection filters, string addlFilterSQL)
        {
            StringBuilder sbInner = new StringBuilder();
            StringBuilder sbOuter = new StringBuilder();

            sbInner.Append("SELECT SUM(TotalPackets) AS TotalPackets FROM {0} ");
            if (filters.RequiresCorrelationJoin)
            {
                sbInner.Append(filters.GetCorrelationJoin());
            }
            sbInner.Append(" WHERE ");
            if (!string.IsNullOrEmpty(addlFilterSQL))
            {
                sbInner.Append(addlFilterSQL)
                    .Append(" AND ");
            }
            sbInner.AppendFormat("{0} {{1}}", filters.FilterSQL);

            sbOuter.Append(" SELECT SUM(TotalPackets) AS TotalPackets FROM ( ");
            sbOuter.Append(TimePeriodSettingsHelper.FormatQueryForRetentionExtended(sbInner.ToString(), filters));
            sbOuter.Append(" ) AS FlowStats ");
            return sbOuter.ToString();
        }

        /// <summary>
        /// Returns the MAX connection time that matches the given filter.
        /// </summary>
        public static DateTime GetLastTrafficTime(FilterCollection filters)
        {
            return GetLastTrafficTime(filters, string.Empty);
        }

        /// <summary>
        /// Returns the MAX connection time that matches the given filter.
        /// </summary>
        /// <param name="addlFilterSQL">Any additional filter SQL to be used in constructing the where clause.</param>
        public static DateTime GetLastTrafficTime(FilterCollection filters, string addlFilterSQL)
        {
            object o = LookupFunctionsDAL.GetDBScalar(BuildLastTrafficTimeQuery(filters, addlFilterSQL));

            // When no traffic matches, MAX returns NULL and the method returns DateTime.MinValue
            // as a "never" value.
            if (o is DBNull) { return DateTime.MinValue; }
            return Convert.ToDateTime(o);
        }

        /// <summary>
        /// This function builds a query that calculates the most recent traffic point for all sources
        /// for a single node. The output stream of each of the NetFlowIn-x and NetFlowOut-x tables is
        /// unioned and then selected as the maximum to return the most recent traffic for each element.
        /// </summary>
        /// <param name="addlFilterSQL">Any additional filter SQL to be used in constructing the where clause.</param>
        private static string BuildLastTrafficTimeQuery(FilterCollection filters, string addlFilterSQL)
        {
            StringBuilder sbInner = new StringBuilder();
            StringBuilder sbOuter = new StringBuilder();

            // Unlike the totals queries, there is no space after {0}. Correlation join text is
            // appended directly, so it needs its own leading space.
            sbInner.Append("SELECT MAX(StartTime) AS StartTime FROM {0}");
            if (filters.RequiresCorrelationJoin)
            {
                sbInner.Append(filters.GetCorrelationJoin());
            }
            sbInner.Append(" WHERE ");
            if (!string.IsNullOrEmpty(addlFilterSQL))
            {
                sbInner.Append(addlFilterSQL)
                    .Append(" AND ");
            }
            sbInner.AppendFormat("{0} {{1}}", filters.FilterSQL);

            sbOuter.Append(" SELECT MAX(StartTime) AS StartTime FROM ( ");
            // Taking the MAX of per-table MAX values gives the latest start time across every
            // table used.
            sbOuter.Append(TimePeriodSettingsHelper.FormatQueryForRetentionExtended(sbInner.ToString(), filters));
            sbOuter.Append(" ) AS FlowStats ");

            return sbOuter.ToString();
        }
    }
}
