/*
 * Result wrapper for the host reports: it sends host totals to ReportingDS.TopHosts and
 * time-series rows to ReportingDS.HostDetail, while waiting, cancelling and disposing all come
 * from AsyncNTABase.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Reporting.ReportingDAL;

namespace ValteMex.Netflow.Reporting.ReportingDAL {
    public class AsyncTopHostsResult : AsyncNTABase 
    {
        public AsyncTopHostsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res) 
            : base(conn,cmd,res) 
        {}

        public AsyncTopHostsResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context) 
            : base(conn, cmd, res, context)
        {
        }

        #region private methods
        protected override DataTable GetTopTable(ReportingDS ds) {
            return ds.TopHosts;
        }

        protected override DataTable GetDetailTable(ReportingDS ds) {
            return ds.HostDetail;
        }
        #endregion
    }
}
