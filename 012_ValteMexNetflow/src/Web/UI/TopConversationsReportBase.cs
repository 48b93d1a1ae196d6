/*
 * Top-conversations report base: GetDetailTable passes TopConversations, ConversationDetail and
 * the period's interval start to AdjustAreaChartData.
 */
using System.Data;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopConversationsReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData(DataSource.TopConversations, DataSource.ConversationDetail, NetObject.Filters.PeriodFilter.GetIntervalStartTime(), IsProgressive());

            return null;
        }

        /// <summary>
        /// Grooms TopConversations in place and returns it; both methods give null when DataSource
        /// has not been assigned.
        /// </summary>
        public ReportingDS.TopConversationsDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                GroomTopTable(DataSource.TopConversations);
                return DataSource.TopConversations;
            }
            return null;
        }
    }
}
