/*
 * Runs a report's queries on a thread-pool thread for a caller that polls. Run loads and publishes
 * the top table. Then, unless stopped, it loads detail for the top keys: one batch per interval
 * with progressive charting, or one batch otherwise. Publish merges each part into one pending
 * dataset and GetAndEraseData takes it, so the caller gets everything since its last call. Cancel
 * and Dispose set a flag that Run checks between steps.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Web;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.Common;
using ValteMex.Netflow.Web.Reporting.Filters;

namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>
    /// Runs a web report on the information service in the background: the top query first, then
    /// the detail for the top keys, interval by interval when the chart loads progressively. Each
    /// part's data is kept until GetAndEraseData takes it.
    /// </summary>
    public class AsyncNTASWQL : IAsyncNTAResult
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// Guards pending, which the worker thread writes and the caller's thread reads and clears.
        /// </summary>
        private readonly object sync = new object();
        private ReportingDS pending;
        /// <summary>
        /// Volatile, so the worker sees a Cancel or Dispose made on another thread without taking
        /// the lock.
        /// </summary>
        private volatile bool cancelled;

        public AsyncNTASWQL(AsyncNTAContext context)
        {
            Context = context;
        }

        protected AsyncNTAContext Context { get; private set; }
        public bool IsCancelled { get { return cancelled; } }
        public bool IsCompleted { get; private set; }
        public bool IsDisposed { get; private set; }
        public int Interval { get; private set; }

        public void Start(string topQuery)
        {
            ThreadPool.QueueUserWorkItem(state => Run(topQuery));
        }

        private void Run(string topQuery)
        {
            // Gives the pool thread the request's context, so code run from here that reads
            // HttpContext.Current finds it.
            HttpContext.Current = Context.HttpContext;
            try
            {
                if (Context.LimitationId > 0)
                    topQuery += " WITH LIMITATION " + Context.LimitationId;
                SQLBatchParams batch = Context.SQLBatchParams;
                TimePeriodUiDbInfo dbInfo = batch.FilterCollection.PeriodFilterUi().DbInfo;
                var top = new ReportingDS();
                DataTable topTable = Context.GetTopTable(top);
                // Passing true keeps SWISHelper from appending the current view's limitation; the
                // top query already carries the context's limitation when LimitationId is
                // positive.
                using (DataTable result = SWISHelper.Query(topQuery, true))
                using (DataTableReader reader = result.CreateDataReader())
                    DatabaseToDatasetHelper.LoadTopTable(reader, topTable, dbInfo);
                Publish(top);
                // The top table is published before this check, so a caller gets it even when no
                // detail follows.
                if (Context.AllInfoRetrieved || cancelled || !Context.ContinueWithDetailData(topTable))
                    return;

                var topKeys = new ArrayList();
                FillTopKeys(topTable, topKeys);
                // Progressive charting runs intervals 1 to IntervalsCount; for example, three
                // intervals give batches 1, 2 and 3. Otherwise there is one batch with interval 0,
                // which ZeroFill receives as null.
                int last = batch.TurnOnProgressiveCharting ? dbInfo.IntervalsCount : 0;
                for (int interval = last == 0 ? 0 : 1; interval <= last && !cancelled; interval++)
                {
                    var part = new ReportingDS();
                    DataTable partTop = Context.GetTopTable(part);
                    partTop.Merge(topTable);
                    DataTable detail = Context.GetDetailTable(part);
                    ZeroFill(partTop, detail, dbInfo, interval == 0 ? (int?)null : interval);
                    string detailQuery = Context.GetNextSQLBatch(interval, topKeys, batch);
                    using (DataTable result = SWISHelper.Query(detailQuery, true))
                    using (DataTableReader reader = result.CreateDataReader())
                        DatabaseToDatasetHelper.LoadDetailTable(reader, detail);
                    // The merged top rows serve only the zero fill; clearing them keeps this part
                    // from sending the top table again.
                    partTop.Clear();
                    Interval = interval;
                    Publish(part);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, since an exception leaving a pool thread
                // ends the process; the finally block still marks the run completed.
                log.Error("Background report failed.", ex);
            }
            finally
            {
                IsCompleted = true;
            }
        }

        protected virtual void FillTopKeys(DataTable topTable, ArrayList topKeys)
        {
            DatabaseToDatasetHelper.FillTopKeysFromDataTable(topTable, topKeys);
        }

        protected virtual void ZeroFill(DataTable topTable, DataTable detailTable, TimePeriodUiDbInfo dbInfo, int? interval)
        {
            ReportingDS.ZeroFill(topTable, detailTable, dbInfo, interval, interval.HasValue);
        }

        private void Publish(ReportingDS data)
        {
            lock (sync)
            {
                if (pending == null)
                    pending = data;
                else
                    pending.Merge(data);
            }
        }

        public ReportingDS GetAndEraseData()
        {
            lock (sync)
            {
                ReportingDS data = pending;
                pending = null;
                return data;
            }
        }

        public void Cancel()
        {
            cancelled = true;
        }

        public void Dispose()
        {
            cancelled = true;
            IsDisposed = true;
        }
    }
}
