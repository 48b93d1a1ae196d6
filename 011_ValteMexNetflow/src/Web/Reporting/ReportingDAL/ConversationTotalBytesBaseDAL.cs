/*
 * Builds SWQL for the NetFlow conversation total-bytes top and detail functions and points them at
 * the matching dataset tables. The conversation type chosen at construction is sent as its integer
 * value in both queries. The direction columns in the top query follow the collection's effective
 * flow direction.
 */
using System.Collections;
using System.Data;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class ConversationTotalBytesBaseDAL : ReportingDALBase
    {
        /// <summary>
        /// The values are sent to SWQL as integers: 1 for plain conversations, 2 for
        /// autonomous-system conversations.
        /// </summary>
        public enum ConversationType
        {
            Conversation = 1,
            AutonomousSystemConversation = 2
        }

        private ConversationType conversationType;

        #region Constructor
        public ConversationTotalBytesBaseDAL(ConversationType conversationType) : base()
        {
            this.conversationType = conversationType;
        }
        #endregion

        #region virtual methods

        /// <summary>
        /// The tx and rx flags are not used. For example, count 10 with the autonomous-system type
        /// gives Limit=10 and ConversationType='2'.
        /// </summary>
        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            // The comma before the data columns is added only when the data clause is not empty.
            string selectDataClause = GetSelectDataClause(filters);
            string swqlQuery = @"SELECT TopKey, KeyName, NodeID, InterfaceID, TotalBytes, TotalPackets" +
                               (string.IsNullOrEmpty(selectDataClause) ? string.Empty : ", " + selectDataClause) +
                               string.Format(@" FROM Orion.NetFlow.ConversationTotalBytesTop(Filter='{0}', Limit={1}, ConversationType='{2}', TopKey='{3}')",
                                             GetSwisFilterId(filters),
                                             count,
                                             (int)conversationType,
                                             topKey);
            return swqlQuery;
        }

        /// <summary>
        /// The detail query uses the interval-specific filter ID and the top keys built from ids.
        /// includeAbsolute is formatted as "True" or "False"; count, tx and rx are not used.
        /// </summary>
        protected override string BuildDetailQuery(IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval)
        {
            string swqlQuery = string.Format(@"SELECT TopKey, StartTime, TotalBytes
                 FROM Orion.NetFlow.ConversationTotalBytesDetail(Filter='{0}', TopKeys='{1}', Absolute={2}, ConversationType='{3}')",
                                GetSwisFilterIdForInterval(filters, interval),
                                GetTopFilterSWQL(ids),
                                includeAbsolute,
                                (int)conversationType);
            return swqlQuery;
        }

        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopConversationTotalBytes;
        }

        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ConversationTotalBytesDetail;
        }

        /// <summary>
        /// Returns the same table as GetDetailTable, typed for detail reporting.
        /// </summary>
        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.ConversationTotalBytesDetail;
        }
        #endregion virtual methods

        /// <summary>
        /// Returns the columns without a leading comma; BuildTopQuery adds one. For example,
        /// ingress only gives "TotalBytesIngress", both directions give both columns, and neither
        /// gives an empty string.
        /// </summary>
        protected override string GetSelectDataClause(IFilterCollection filters)
        {
            bool ingress = filters.Ingress && !filters.Egress;
            bool egress = !filters.Ingress && filters.Egress;
            bool both = filters.Ingress && filters.Egress;

            // just the filter direction
            var selectDataClause = string.Empty;
            if (both) selectDataClause = @"TotalBytesIngress, TotalBytesEgress";
            if (ingress) selectDataClause = @"TotalBytesIngress";
            if (egress) selectDataClause = @"TotalBytesEgress";

            return selectDataClause;
        }
    }
}
