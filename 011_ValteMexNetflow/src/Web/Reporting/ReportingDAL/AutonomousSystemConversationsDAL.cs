/*
 * Supplies ReportingDALBase with the SWQL text and dataset tables for the autonomous-system
 * conversation report. The top query calls AsConversationsTop with the filter id, limit, direction
 * flags and top key, plus any columns from GetSelectDataClause. The detail query fetches rows of
 * bytes over time for the given ids. The table accessors return the conversation tables of the
 * ReportingDS passed in.
 */
namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    using System.Collections;
    using System.Data;
    using ValteMex.Netflow.Reporting.Common;
    using ValteMex.Netflow.Reporting.Common.Filters;

    public class AutonomousSystemConversationsDAL : ReportingDALBase
    {
        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            string selectData = GetSelectDataClause(filters);

            string query = "SELECT AsConversationId, AsConversationName, AsId1, AsId2, AsName1, AsName2, NodeID, InterfaceID, TotalBytes, TotalPackets" + selectData + string.Format(@" FROM Orion.NetFlow.AsConversationsTop(Filter='{0}', Limit={1}, Rx={2}, Tx={3}, TopKey='{4}')", GetSwisFilterId(filters), count, rx, tx, topKey);
            return query;
        }

        protected override string BuildDetailQuery(IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            // count, tx and rx are not used in this query. interval only selects the filter id.
            return string.Format(@"SELECT AsConversationID, StartTime, TotalBytes
                  FROM Orion.NetFlow.AsConversationsDetail(Filter='{0}', TopKeys='{1}', Absolute={2})", GetSwisFilterIdForInterval(filters, interval), GetTopFilterSWQL(ids), includeAbsolute);
        }
        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopAsConversations;
        }
        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.AsConversationDetail;
        }

        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.AsConversationDetail;
        }
    }
}
