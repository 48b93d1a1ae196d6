using System;
using System.Collections;
using System.Data;
using System.Web;
using ValteMex.Netflow.Reporting.Common;

namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>
    /// What a background web report needs from its DAL and request: the tables to fill, when to
    /// go on to the detail, how to build each detail batch, and the request's context.
    /// </summary>
    public class AsyncNTAContext
    {
        public AsyncNTAContext(bool allInfoRetrieved, int limitationId, HttpContext httpContext,
            Func<ReportingDS, DataTable> getTopTable, Func<ReportingDS, DataTable> getDetailTable,
            Func<DataTable, bool> continueWithDetailData, Func<int, ArrayList, SQLBatchParams, string> getNextSQLBatch,
            Func<DataRow, bool> addRowToTopKeys, SQLBatchParams sqlBatchParams)
        {
            AllInfoRetrieved = allInfoRetrieved;
            LimitationId = limitationId;
            HttpContext = httpContext;
            GetTopTable = getTopTable;
            GetDetailTable = getDetailTable;
            ContinueWithDetailData = continueWithDetailData;
            GetNextSQLBatch = getNextSQLBatch;
            AddRowToTopKeys = addRowToTopKeys;
            SQLBatchParams = sqlBatchParams;
        }

        /// <summary>Only the top table is wanted.</summary>
        public bool AllInfoRetrieved { get; private set; }
        public int LimitationId { get; private set; }
        public HttpContext HttpContext { get; private set; }
        public Func<ReportingDS, DataTable> GetTopTable { get; private set; }
        public Func<ReportingDS, DataTable> GetDetailTable { get; private set; }
        public Func<DataTable, bool> ContinueWithDetailData { get; private set; }
        public Func<int, ArrayList, SQLBatchParams, string> GetNextSQLBatch { get; private set; }
        public Func<DataRow, bool> AddRowToTopKeys { get; private set; }
        public SQLBatchParams SQLBatchParams { get; private set; }
    }
}
