/*
 * Base for "top conversations" resources. It feeds TopXXResourceBase with conversation report
 * calls that pass ItemCount, the area-chart flag and the Tx and Rx direction flags. Subclasses
 * override Tx or Rx to limit the direction; both default to true.
 */
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopConversationsResource : TopXXResourceBase
    {
        public override string HelpLinkFragment
        {
            get { return "OrionNetFlowPHNodeDetailsTopConversations"; }
        }

        /// <summary>
        /// Sealed, so subclasses can vary only the direction flags and not the report used.
        /// </summary>
        protected override sealed ReportingDS GetData()
        {
            return NetObject.GetConversationsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx);
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetConversationsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return NetObject.BeginGetConversationsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx, interval);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            return NetObject.BeginGetConversationsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx, interval, ids);
        }

        protected override bool ContainsData()
        {
            // True when at least one ConversationDetail row has TotalBytes above zero.
            return (DataSource.ConversationDetail.Select(DataSource.ConversationDetail.TotalBytesColumn.ColumnName + " > 0").Length > 0);
        }

        /// <summary>
        /// Defaults to including transmitted traffic; it is passed unchanged to every report call.
        /// </summary>
        protected virtual bool Tx
        {
            get
            {
                return true;
            }
        }

        protected virtual bool Rx
        {
            get
            {
                return true;
            }
        }
    }
}
