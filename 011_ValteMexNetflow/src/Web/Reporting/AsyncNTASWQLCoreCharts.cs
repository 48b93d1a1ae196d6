/*
 * Keeps the base class's loading sequence and changes only its two hooks. The top keys and the
 * zero fill both go to the CoreCharts forms of the helpers, which also receive the context's
 * AddRowToTopKeys predicate.
 */
using System.Collections;
using System.Data;
using ValteMex.Netflow.Reporting.Common;

namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>A background web report whose detail covers only the top rows a core chart shows.</summary>
    public class AsyncNTASWQLCoreCharts : AsyncNTASWQL, IAsyncNTAResultCoreCharts
    {
        public AsyncNTASWQLCoreCharts(AsyncNTAContext context)
            : base(context)
        {
        }

        protected override void FillTopKeys(DataTable topTable, ArrayList topKeys)
        {
            DatabaseToDatasetHelper.FillTopKeysFromDataTableCoreCharts(topTable, topKeys, Context.AddRowToTopKeys);
        }

        protected override void ZeroFill(DataTable topTable, DataTable detailTable, TimePeriodUiDbInfo dbInfo, int? interval)
        {
            ReportingDS.ZeroFillCoreCharts(topTable, detailTable, dbInfo, interval, interval.HasValue, Context.AddRowToTopKeys);
        }
    }
}
