/*
 * Asynchronous result for the Types of Service report: it hands connection, command, async handle
 * and optional context to AsyncNTABase and names ReportingDS.TopToS as the top table and ToSDetail
 * as the detail table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    public class AsyncTopToSResult : AsyncNTABase
    {
        public AsyncTopToSResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res)
            : base(conn, cmd, res)
        {
        }

        public AsyncTopToSResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {
        }

        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopToS;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.ToSDetail;
        }
    }
}
