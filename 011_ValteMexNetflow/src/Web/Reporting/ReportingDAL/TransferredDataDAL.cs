/*
 * Builds SWQL query text against the Orion NetFlow TransferredDataTop and TransferredDataDetail
 * functions for either byte or packet counts. The constructor fixes which kind, and its enum name
 * is formatted into each query's TransferredDataType argument. GetTotalData runs its query itself
 * through SWISHelper and reduces the result to one number. The Build overrides only return text,
 * with GetSelectDataClause adding direction columns, and the table overrides choose the
 * ReportingDS tables for top and detail results.
 */
using System;
using System.ComponentModel;
using System.Data;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Reporting.Common.MetricValues;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class TransferredDataDAL : ReportingDALBase
    {
        /// <summary>
        /// string.Format writes the member name ("Bytes" or "Packets") into the queries; the
        /// Description texts are not read here.
        /// </summary>
        public enum TransferredDataType
        {
            [Description("TotalBytes")]
            Bytes = 0, 
            [Description("TotalPackets")] 
            Packets = 1
        }

        private readonly TransferredDataType _transferredDataType;

        public TransferredDataDAL(TransferredDataType transferredDataType)
        {
            _transferredDataType = transferredDataType;
        }

        /// <summary>
        /// Reads the first column of the first row. A null table, no rows or a DBNull value all
        /// yield 0, and a non-null value is unboxed directly as a long. Limit=0 and an empty TopKey
        /// request a single total rather than a top list.
        /// </summary>
        public long GetTotalData(IFilterCollection filters, bool tx, bool rx, bool returnAsTransferred)
        {
            string query = string.Format("SELECT TotalBytes\r\n" +
                "FROM Orion.NetFlow.TransferredDataTop(Filter='{0}', Limit=0, Rx={1}, Tx={2}, TransferredDataType='{3}', ReturnAsTransferred={4}, TopKey='{5}' ) ",
                    GetSwisFilterId(filters), rx ? "True" : "False", tx ? "True" : "False", _transferredDataType, returnAsTransferred, "");

            DataTable results = SWISHelper.Query(query);
            // The table is disposed in finally, so it is released whether a value is returned or
            // the cast throws.
            try
            {
                if (results == null || results.Rows.Count == 0 || results.Rows[0][0] == DBNull.Value)
                {
                    return 0;
                }

                return (long)results.Rows[0][0];
            }
            finally
            {
                if (results != null)
                {
                    results.Dispose();
                }
            }
        }

        /// <summary>
        /// The direction columns from GetSelectDataClause are inserted before FROM.
        /// ReturnAsTransferred is always False here, and bools are formatted as "True" or "False".
        /// </summary>
        protected override string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, string topKey)
        {
            string query = "SELECT DirectionID, DirectionName, NodeID, InterfaceID, TotalBytes, TotalPackets" +
                    GetSelectDataClause(filters) +
                    string.Format(" FROM Orion.NetFlow.TransferredDataTop(Filter='{0}', Limit={1}, Rx={2}, Tx={3}, TransferredDataType='{4}', ReturnAsTransferred={5}, TopKey='{6}')",
                                  GetSwisFilterId(filters), count, rx, tx, _transferredDataType, false, topKey);           

            return query;
        }

        protected override string BuildDetailQuery(IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, System.Collections.ArrayList ids, int interval)
        {
            // Uses the filter ID for the given interval and turns the selected top IDs into the
            // TopKeys argument.
            string query = string.Format(@"SELECT DirectionID, StartTime, TotalBytes
                 FROM Orion.NetFlow.TransferredDataDetail(Filter='{0}', TopKeys='{1}', Absolute={2}, Rx={3}, Tx={4}, TransferredDataType='{5}', ReturnAsTransferred={6})",
                GetSwisFilterIdForInterval(filters, interval), GetTopFilterSWQL(ids), includeAbsolute, rx, tx, _transferredDataType.ToString(), false);
            
            return query;
        }

        protected override string GetSelectDataClause(IFilterCollection filters)
        {
            // The three flags are mutually exclusive, so at most one branch assigns; with neither
            // direction set, the clause stays empty and only the base columns are selected.
            bool onlyIngress = filters.Ingress && !filters.Egress;
            bool onlyEgress = !filters.Ingress && filters.Egress;
            bool bidirectional = filters.Ingress && filters.Egress;
            string queryColumns = string.Empty;

            if (bidirectional)
            {
                // For packets, the function's TotalBytes-named direction columns are renamed to
                // TotalPackets names.
                queryColumns = _transferredDataType == TransferredDataType.Bytes ? ", TotalBytesIngress, TotalBytesEgress"
                                                                                 : ", TotalBytesIngress as TotalPacketsIngress, TotalBytesEgress as TotalPacketsEgress";
            }
            if (onlyIngress)
            {
                queryColumns = _transferredDataType == TransferredDataType.Bytes ? ", TotalBytesIngress"
                                                                                 : ",  TotalBytesIngress as TotalPacketsIngress";
            }
            if (onlyEgress)
            {
                queryColumns = _transferredDataType == TransferredDataType.Bytes ? ", TotalBytesEgress"
                                                                                 : ", TotalBytesEgress as TotalPacketsEgress";
            }

            return queryColumns;
        }

        public override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopTransferredData;
        }

        public override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.TransferredDataDetail;
        }

        /// <summary>
        /// Returns the same detail table as GetDetailTable, typed through its IReportTableDetail
        /// interface.
        /// </summary>
        public override IReportTableDetail GetDetailReportTable(ReportingDS ds)
        {
            return ds.TransferredDataDetail;
        }
    }
}
