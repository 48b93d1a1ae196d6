/*
 * Builds NetFlow top-N reports as a template: subclasses supply the top and detail SWQL text and
 * choose the ReportingDS tables, and this base class runs the queries and fills the dataset.
 * GetReport works synchronously. It runs the top query, with a view limitation appended when a
 * valid view is given, and loads the top table. When area-chart data is wanted, it also runs one
 * whole-period detail query keyed by the top rows. BeginGetReport and BeginGetReportCoreCharts
 * instead hand delegates to an asynchronous context and start it with the top query, and
 * GetNextSQLBatch builds each later detail query. Every Filter argument comes from
 * GetSwisFilterIdForInterval, which rebuilds the time filter in UTC for the full period or a
 * single interval.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Web;
using System.Data;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Orion.Web;

using ValteMex.Logging;
using ValteMex.Netflow.Strings;
using GlobalSettings = ValteMex.Netflow.Common;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    using Filters = ValteMex.Netflow.Reporting.Common.Filters;
    public abstract class ReportingDALBase
    {
        protected abstract string BuildTopQuery(Filters.IFilterCollection filters, int count, bool tx, bool rx, string topKey);
        protected abstract string BuildDetailQuery(Filters.IFilterCollection filters, int count, bool includeAbsolute, bool tx, bool rx, ArrayList ids, int interval);

        public abstract DataTable GetTopTable(ReportingDS ds);
        public abstract DataTable GetDetailTable(ReportingDS ds);
        public abstract IReportTableDetail GetDetailReportTable(ReportingDS ds);

        private static Log log = new Log();

        public static object GetSingleSwqlParameter(string swqlQuery)
        {
            return SWISHelper.ExecuteScalar(swqlQuery);
        }

        /// <summary>
        /// Both overloads return the single scalar that SWISHelper produces; GetHostname uses this
        /// parameterized form.
        /// </summary>
        public static object GetSingleSwqlParameter(string swqlQuery, Dictionary<string, object> parameters)
        {
            return SWISHelper.ExecuteScalar(swqlQuery, parameters);
        }


        public ReportingDS GetReport(Filters.IFilterCollection filters, int count, bool tx, bool rx, bool includeAbsoluteInDetail, bool includeAreaChartData)
        {
            // The overloads chain down to the full form with an empty topKey and a null viewID, so
            // no limitation clause is added.
            return GetReport(filters, count, tx, rx, includeAbsoluteInDetail, includeAreaChartData, "");
        }

        public ReportingDS GetReport(Filters.IFilterCollection filters, int count, bool tx, bool rx, bool includeAbsoluteInDetail, bool includeAreaChartData, string topKey)
        {
            return GetReport(filters, count, tx, rx, includeAbsoluteInDetail, includeAreaChartData, topKey, null);
        }

        public ReportingDS GetReport(Filters.IFilterCollection filters, int count, bool tx, bool rx, bool includeAbsoluteInDetail, bool includeAreaChartData, string topKey, int? viewID)
        {
            log.Debug($"GetReport(filters='{GetSwisFilterId(filters)}', count={count}, tx={tx}, rx={rx}, includeAbsolute={includeAbsoluteInDetail}, includeAreaChartData={includeAreaChartData}, topKey='{topKey}', viewID='{viewID}'");
            log.Debug($"GetReport: filters with absolute period = {filters.FilterID}, IntervalsCount = {filters.PeriodFilterUi().DbInfo.IntervalsCount}");

            // When area-chart data is not requested, only the top table is loaded; otherwise the
            // detail table is filled as well.
            bool handleProgressiveCharting = !includeAreaChartData;
            
            string topQuery = BuildTopQuery(filters, count, tx, rx, topKey);
            ViewInfo view;
            int limitationId;

            if (viewID != null)
            {
                // A viewID of zero or less, or one whose view is not found, leaves limitationId at
                // 0, and the top query then gets no WITH LIMITATION clause.
                view = viewID.Value > 0
                               ? ViewManager.GetViewById(viewID.Value)
                               : null;
                // support invalid, corrupted views
                limitationId = view?.LimitationID ?? 0;

                topQuery += limitationId > 0 ? " WITH LIMITATION " + limitationId : "";
            }

            ReportingDS ds = new ReportingDS();

            // One proxy serves both the top query and the detail query, and it is disposed only
            // after the dataset has been filled.
            using (InformationService.InformationServiceProxy proxy = new InformationService.InformationServiceProxy())
            {
                using (DataTable topTable = SWISHelper.Query(topQuery, proxy))
                {
                    using (DataTableReader topReader = topTable.CreateDataReader())
                    {
                        if (handleProgressiveCharting)
                            DatabaseToDatasetHelper.LoadTopTable(topReader, GetTopTable(ds), filters.PeriodFilterUi().DbInfo);
                        else
                        {
                            // This call loads the top table and prepares the detail table from the
                            // same reader. ContinueWithDetailData is passed as its check for going
                            // on.
                            DatabaseToDatasetHelper.LoadTopTableAndZeroFillDetailTable(topReader, GetTopTable(ds), GetDetailTable(ds), filters.PeriodFilterUi().DbInfo, false, ContinueWithDetailData);
                            // An empty or missing top table ends the report here, and no detail
                            // query is sent.
                            if (ContinueWithDetailData(GetTopTable(ds)))
                            {
                                var ids = new ArrayList();
                                // The keys read from the top rows become the TopKeys list of the
                                // detail query; the assert expects one key per top row.
                                DatabaseToDatasetHelper.FillTopKeysFromDataTable(topTable, ids);
                                System.Diagnostics.Debug.Assert(ids.Count == topTable.Rows.Count);
                                // Interval 0 requests the whole period in a single detail query
                                // instead of one query per interval.
                                string detailQuery = BuildDetailQuery(filters, count, includeAbsoluteInDetail, tx, rx, ids, 0);
                                using (DataTable detailTable = SWISHelper.Query(detailQuery, proxy))
                                {
                                    if (detailTable != null)
                                    {
                                        using (DataTableReader detailReader = detailTable.CreateDataReader())
                                        {
                                            DatabaseToDatasetHelper.LoadDetailTable(detailReader, GetDetailTable(ds));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ds;
        }

        public IAsyncNTAResult BeginGetReport(Filters.IFilterCollection filterCollection, int count, bool tx, bool rx,
            bool includeAbsoluteInDetail, bool includeAreaChartData)
        {
            TimePeriodUiDbInfo dbInfo = filterCollection.PeriodFilterUi().DbInfo;
            // Progressive charting is switched on only when all three hold: area-chart data is
            // requested, the period's DbInfo is progressive, and the global ProgressiveCharting
            // setting is on.
            bool turnOnProgressiveCharting = includeAreaChartData && dbInfo.IsProgressive &&
                                             GlobalSettings::GlobalSettingsDALCached.ProgressiveCharting;
            // When no chart data is wanted, the top query alone completes the result, so the
            // context starts out with all information retrieved.
            bool allInfoRetrieved = !includeAreaChartData;

            log.Debug($"BeginGetReport(inputFilters={filterCollection.FilterID}, count={count}, tx={tx}, rx={rx}, includeAbsolute={includeAbsoluteInDetail}, includeAreaChartData={includeAreaChartData}, turnOnProgressiveChartin={turnOnProgressiveCharting}, topKey=''");
            log.DebugFormat("BeginGetReport: filters with absolute period = {0}, intervals count = {1}", filterCollection.FilterID, dbInfo.IntervalsCount);

            // The context takes the current view limitation ID and HttpContext.Current at the
            // moment of this call. It also receives the callbacks that pick the tables, decide on
            // detail data, build each detail batch and record top rows, plus the parameters those
            // batches reuse.
            var asyncContext = new AsyncNTAContext(allInfoRetrieved, Limitation.GetCurrentViewLimitationID(),
                HttpContext.Current,
                GetTopTable,
                GetDetailTable,
                ContinueWithDetailData,
                GetNextSQLBatch,
                AddRowToTopKeys,
                new SQLBatchParams
                {
                    FilterCollection = filterCollection,
                    Count = count,
                    IncludeAbsolute = includeAbsoluteInDetail,
                    Tx = tx,
                    Rx = rx,
                    TurnOnProgressiveCharting = turnOnProgressiveCharting
                }
            );

            var asyncSwql = new AsyncNTASWQL(asyncContext);
            // The asynchronous path always builds the top query with an empty topKey.
            string topQuery = BuildTopQuery(filterCollection, count, tx, rx, "");

            log.Debug($"BeginGetReport: Top Query = {topQuery}");
            asyncSwql.Start(topQuery);

            return asyncSwql;
        }

        public IAsyncNTAResultCoreCharts BeginGetReportCoreCharts(Filters.IFilterCollection filterCollection, int count, bool tx, bool rx, bool includeAbsoluteInDetail, bool includeAreaChartData, bool disableProgressiveLoading)
        {
            TimePeriodUiDbInfo dbInfo = filterCollection.PeriodFilterUi().DbInfo;
            // This matches BeginGetReport, except that the caller can also disable progressive
            // loading and the work runs through AsyncNTASWQLCoreCharts.
            bool turnOnProgressiveCharting = !disableProgressiveLoading && includeAreaChartData != false && dbInfo.IsProgressive &&
                                             GlobalSettings::GlobalSettingsDALCached.ProgressiveCharting;
            bool allInfoRetrieved = !includeAreaChartData;

            log.Debug($"BeginGetReport(inputFilters={filterCollection.FilterID}, count={count}, tx={tx}, rx={rx}, includeAbsolute={includeAbsoluteInDetail}, includeAreaChartData={includeAreaChartData}, turnOnProgressiveChartin={turnOnProgressiveCharting}, topKey=''");
            log.DebugFormat("BeginGetReport: filters with absolute period = {0}, intervals count = {1}", filterCollection.FilterID, dbInfo.IntervalsCount);

            var asyncContext = new AsyncNTAContext(allInfoRetrieved, Limitation.GetCurrentViewLimitationID(),
                HttpContext.Current,
                GetTopTable,
                GetDetailTable,
                ContinueWithDetailData,
                GetNextSQLBatch,
                AddRowToTopKeys,
                new SQLBatchParams
                {
                    FilterCollection = filterCollection,
                    Count = count,
                    IncludeAbsolute = includeAbsoluteInDetail,
                    Tx = tx,
                    Rx = rx,
                    TurnOnProgressiveCharting = turnOnProgressiveCharting
                }
            );

            var asyncSwql = new AsyncNTASWQLCoreCharts(asyncContext);
            string topQuery = BuildTopQuery(filterCollection, count, tx, rx, "");

            log.Debug($"BeginGetReport: Top Query = {topQuery}");
            asyncSwql.Start(topQuery);

            return asyncSwql;
        }

        private string GetNextSQLBatch(int currentinterval, ArrayList topKeys, SQLBatchParams sqlBatchParams)
        {
            // With progressive charting, each batch targets the given 1-based interval; without
            // it, every batch uses interval 0, which is the whole period.
            return BuildDetailQuery(sqlBatchParams.FilterCollection, sqlBatchParams.Count, sqlBatchParams.IncludeAbsolute,
                sqlBatchParams.Tx, sqlBatchParams.Rx, topKeys, sqlBatchParams.TurnOnProgressiveCharting ? currentinterval : 0);
        }

        // Helper virtual method to record a row and decide whether to continue fetching results
        protected virtual bool AddRowToTopKeys(DataRow row)
        {
            // The base class accepts every row and never asks to stop, unless a subclass overrides
            // this.
            return true;
        }

        protected string GetSwisFilterId(Filters.IFilterCollection filterCollection)
        {
            return GetSwisFilterIdForInterval(filterCollection, 0);
        }

        protected string GetSwisFilterIdForInterval(Filters.IFilterCollection filterCollection, int interval)
        {
            string filterDbId =
                filterCollection.FilterIdWithOwnTimePeriodFilter(delegate(Filters.ITimePeriodFilter collectionFilter)
                    {
                        // The interval passed to GetSwisFilterIdForInterval is captured by this
                        // delegate, which turns the collection's UI time filter into the database
                        // filter used in the returned ID.
                        var uiFilter = collectionFilter as TimePeriodUiFilter;//Query building make sense to do with concrete UI filter object
                        // A collection whose time filter is not a TimePeriodUiFilter cannot be
                        // turned into a query and is rejected.
                        if (uiFilter == null)
                            throw new InvalidOperationException("Time period UI filter has to be included in filter collection.");

                        Filters.TimePeriodDbFilter filter;
                        if (interval == 0)//Top query
                        {
                            // Interval 0 spans StartTime to EndTime of the whole period. It uses
                            // the sample minutes of the first interval and passes true as the
                            // fourth argument.
                            TimePeriodUiDbInfo dbInfo = uiFilter.DbInfo;
                            var startTimeLocal = dbInfo.StartTime;
                            filter = new Filters.TimePeriodDbFilter(startTimeLocal.ToUniversalTime(),
                                                                    dbInfo.EndTime.ToUniversalTime(),
                                                                    dbInfo.Intervals[0].SampleMinutes, true, dbInfo.CanUseAggregated);
                        }
                        else//Detail queries
                        {
                            // Intervals are 1-based here. With 3 intervals, interval 3 reads
                            // Intervals[2], and it is the only one that passes true as the fourth
                            // argument.
                            TimePeriodUiDbInfo.Interval timeIntervalUi = uiFilter.DbInfo.Intervals[interval - 1];
                            filter = new Filters.TimePeriodDbFilter(
                                                            timeIntervalUi.StartTime.ToUniversalTime(), timeIntervalUi.EndTime.ToUniversalTime(),
                                                            timeIntervalUi.SampleMinutes, interval == uiFilter.DbInfo.Intervals.Length, uiFilter.DbInfo.CanUseAggregated);
                        }
                        return filter;
                    }, true);

            log.DebugFormat("Filter UI: '{0}' converted to filter DB: '{1}', Interval: {2}", filterCollection.FilterID, filterDbId, interval);

            // The "NSF:" prefix is part of every ID that the subclasses place in Filter='...'.
            return "NSF:" + filterDbId;
        }

        protected string GetTopFilterSWQL(ArrayList ids)
        {
            // Ids 10, 20 and 30 give "10,20,30"; an empty list gives an empty string.
            if (ids.Count > 0)
            {
                var filter = new StringBuilder();
                foreach (var id in ids)
                {
                    filter.Append(id.ToString());
                    filter.Append(",");
                }
                return filter.ToString().TrimEnd(',');
            }
            return string.Empty;
        }

        protected virtual string GetSelectDataClause(Filters.IFilterCollection filters)
        {
            // At most one of the three flags can be true, so at most one branch sets select. With
            // neither direction set, the clause is empty and only the subclass's base columns are
            // selected.
            bool ingress = filters.Ingress && !filters.Egress;
            bool egress = !filters.Ingress && filters.Egress;
            bool both = filters.Ingress && filters.Egress;

            string select = string.Empty;
            if (both)
            {
                select = ", TotalBytesIngress, TotalBytesEgress, TotalPacketsIngress, TotalPacketsEgress";
            }
            if (ingress)
            {
                select = ", TotalBytesIngress, TotalPacketsIngress";
            }
            if (egress)
            {
                select = ", TotalBytesEgress, TotalPacketsEgress";
            }
            return select;
        }

        protected bool IsSummary(Filters.IFilterCollection filterCollection)
        {
            // This delegates to the collection's own IsSummary.
            return filterCollection.IsSummary();
        }

        public virtual bool ContinueWithDetailData(DataTable topTable)
        {
            // Detail data is fetched only when the top table is not null and has at least one row;
            // GetReport and the asynchronous context both use this check.
            return topTable != null && topTable.Rows.Count != 0;
        }

    }
}
