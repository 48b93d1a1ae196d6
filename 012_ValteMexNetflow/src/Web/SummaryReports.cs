/*
 * Offers static "top N" summary reports by forwarding each call to SummaryReportingDAL. Each
 * category has a synchronous Get method that returns a ReportingDS and a Begin method that starts
 * the same query and returns the IAsyncNTAResult from the DAL. Arguments pass through unchanged
 * except that count and period swap places. The only state is the public RecalculateLimitations
 * flag, which nothing here reads.
 */
namespace ValteMex.Netflow.Web
{
    using ValteMex.Netflow.Reporting;
    using ValteMex.Netflow.Reporting.SummaryDAL;

    public static class SummaryReports
    {
        /// <summary>
        /// A mutable static field shared by every caller in the process; it starts false and this
        /// class only exposes it.
        /// </summary>
        public static bool RecalculateLimitations = false;

        #region Top Applications

        /// <summary>
        /// The DAL takes period before count, the reverse of this signature, so keep the swap when
        /// adding new categories.
        /// </summary>
        public static ReportingDS GetTopApplications(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.GetTopApps(period, count, includeAreaChartData);
        }

        /// <summary>
        /// Starts the same query as GetTopApplications and returns the DAL's result handle without
        /// waiting for it.
        /// </summary>
        public static IAsyncNTAResult BeginGetTopApplications(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.BeginGetTopApps(period, count, includeAreaChartData);
        }

        #endregion

        #region Top Protocols

        /// <summary>
        /// Same forwarding and argument swap as the application reports, but for protocols.
        /// </summary>
        public static ReportingDS GetTopProtocols(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.GetTopProtocols(period, count, includeAreaChartData);
        }

        public static IAsyncNTAResult BeginGetTopProtocols(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.BeginGetTopProtocols(period, count, includeAreaChartData);
        }

        #endregion

        #region Top Types Of Service

        /// <summary>
        /// Forwards the types-of-service report with period and count swapped.
        /// </summary>
        public static ReportingDS GetTopTypesOfService(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.GetTopTypesOfService(period, count, includeAreaChartData);
        }

        public static IAsyncNTAResult BeginGetTopTypesOfService(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.BeginGetTopTypesOfService(period, count, includeAreaChartData);
        }

        #endregion

        #region Top IP Address Groups

        /// <summary>
        /// Forwards the IP address group report in the same way.
        /// </summary>
        public static ReportingDS GetTopIPAddressGroups(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.GetTopIPAddressGroups(period, count, includeAreaChartData);
        }

        public static IAsyncNTAResult BeginGetTopIPAddressGroups(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.BeginGetTopIPAddressGroups(period, count, includeAreaChartData);
        }

        #endregion

        #region Top Countries

        /// <summary>
        /// Forwards the country report in the same way.
        /// </summary>
        public static ReportingDS GetTopCountries(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.GetTopCountries(period, count, includeAreaChartData);
        }

        public static IAsyncNTAResult BeginGetTopCountries(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.BeginGetTopCountries(period, count, includeAreaChartData);
        }

        #endregion

        #region Top Conversations

        /// <summary>
        /// Forwards the conversation report in the same way.
        /// </summary>
        public static ReportingDS GetTopConversations(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.GetTopConversations(period, count, includeAreaChartData);
        }

        public static IAsyncNTAResult BeginGetTopConversations(int count, TimePeriodFilter period, bool includeAreaChartData)
        {
            return SummaryReportingDAL.BeginGetTopConversations(period, count, includeAreaChartData);
        }

        #endregion

        #region Top Endpoints

        /// <summary>
        /// The endpoint report adds tx and rx flags, which pass through after includeAreaChartData
        /// in the same order.
        /// </summary>
        public static ReportingDS GetTopEndpoints(int count, TimePeriodFilter period, bool includeAreaChartData, bool tx, bool rx)
        {
            return SummaryReportingDAL.GetTopEndpoints(period, count, includeAreaChartData, tx, rx);
        }

        public static IAsyncNTAResult BeginGetTopEndpoints(int count, TimePeriodFilter period, bool includeAreaChartData, bool tx, bool rx)
        {
            // Starts the endpoint query with the same argument order as the synchronous call.
            return SummaryReportingDAL.BeginGetTopEndpoints(period, count, includeAreaChartData, tx, rx);
        }

        #endregion
    }
}
