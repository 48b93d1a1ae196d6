/*
 * Loads SWIS query results into the typed tables of the report dataset and derives chart keys from
 * them. The top table is loaded first and tagged with the time period. A caller-supplied predicate
 * then decides whether ReportingDS zero-fills the detail table. Other helpers load detail rows,
 * collect distinct first-column keys from a top table, and convert a decimal byte total into a
 * 64-bit column.
 */
namespace ValteMex.Netflow.Web.Reporting
{
    using System;
    using System.Collections;
    using System.Data;
    using ValteMex.Logging;
    using ValteMex.Netflow.Common;
    using ValteMex.Netflow.Config;
    using ValteMex.Netflow.Reporting.Common;

    public static class DatabaseToDatasetHelper
    {
        static readonly Log log = new Log();


        // ReSharper disable InconsistentNaming
        public static void LoadTopTable(IDataReader reader, DataTable topTable, TimePeriodUiDbInfo periodDbInfo)
        {
            // A table that does not implement IReportBaseTable is rejected before the reader is
            // touched, so nothing is read from it.
            if (!(topTable is IReportBaseTable))
                throw new ArgumentException("top table doesn't implement IReportBaseTable interface");
            (topTable as IReportBaseTable).Period = periodDbInfo;
            topTable.Load(reader);
        }

        // ReSharper restore InconsistentNaming

        public static void LoadTopTableAndZeroFillDetailTable(IDataReader reader, DataTable topTable, DataTable detailTable, TimePeriodUiDbInfo periodDbInfo,
                                                              bool progressiveLoad, Func<DataTable, bool> continueWithDetail)
        {
            LoadTopTable(reader, topTable, periodDbInfo);
            // Zero-fill runs only when the predicate accepts the loaded top table. The fill
            // interval passed is null, while ZeroFillDetailTablePart passes an explicit interval.
            if (continueWithDetail(topTable))
                ReportingDS.ZeroFill(topTable, detailTable, periodDbInfo, null, progressiveLoad);
        }
        public static void LoadTopTableAndZeroFillDetailTableCoreCharts(IDataReader reader, DataTable topTable, DataTable detailTable, TimePeriodUiDbInfo periodDbInfo,
                                                                bool progressiveLoad, Func<DataTable, bool> continueWithDetail, Func<DataRow, bool> addRowToTopKeys)
        {
            LoadTopTable(reader, topTable, periodDbInfo);
            if (continueWithDetail(topTable))
                ReportingDS.ZeroFillCoreCharts(topTable, detailTable, periodDbInfo, null, progressiveLoad, addRowToTopKeys);
        }

        public static void ZeroFillDetailTablePart(DataTable topTable, DataTable detailTable, TimePeriodUiDbInfo periodDbInfo, int fillInterval, bool progressiveLoad)
        {
            ReportingDS.ZeroFill(topTable, detailTable, periodDbInfo, fillInterval, progressiveLoad);
        }

        public static void ZeroFillDetailTablePartCoreCharts(DataTable topTable, DataTable detailTable, TimePeriodUiDbInfo periodDbInfo, int fillInterval, bool progressiveLoad, Func<DataRow, bool> addRowToTopKeys)
        {
            ReportingDS.ZeroFillCoreCharts(topTable, detailTable, periodDbInfo, fillInterval, progressiveLoad, addRowToTopKeys);
        }

        public static void LoadDetailTable(IDataReader reader, DataTable detailTable)
        {
            // Upsert updates rows whose primary key already exists and adds the rest.
            // AcceptChanges then clears the Added and Modified row states this leaves.
            detailTable.Load(reader, LoadOption.Upsert);
            detailTable.AcceptChanges();
        }

        public static void LoadDetailTableAndOverwrite(IDataReader reader, DataTable detailTable)
        {
            // OverwriteChanges replaces both the current and the original values of matching rows.
            detailTable.Load(reader, LoadOption.OverwriteChanges);
            detailTable.AcceptChanges();
        }

        public static void FillTopKeysFromDataTable(DataTable dataTable, ArrayList topKeys)
        {
            // Keys keep the table's row order. Rows with a null first column, and values already
            // in topKeys, are skipped. Entries already in the list are kept.
            foreach (DataRow row in dataTable.Rows)
            {
                if (!row.IsNull(0) && !topKeys.Contains(row[0]))
                    topKeys.Add(row[0]);
            }

        }
        public static void FillTopKeysFromDataTableCoreCharts(DataTable dataTable, IList topKeys, Func<DataRow, bool> addRowToTopKeys)
        {
            // The limit counts only newly added keys. Example: with a limit of 10, the loop stops
            // right after the tenth new key. A limit of 0 or less never equals ++counter, so the
            // whole table is scanned.
            int limit = GlobalSettingsDALCached.CoreChartsDataSeriesLimit;
            int counter = 0;
            foreach (DataRow row in dataTable.Rows)
            {
                if (!row.IsNull(0) && addRowToTopKeys(row))
                {
                    if (!topKeys.Contains(row[0]))
                    {
                        topKeys.Add(row[0]);
                        if (++counter == limit) 
                            break;
                    }
                }
            }

        }
        
        public static void ConvertDecimalTotalBytesToLong(DataTable table)
        {
            // Both columns must exist, or InvalidOperationException is thrown before any row
            // changes.
            if (!table.Columns.Contains("TotalBytes"))
                throw new InvalidOperationException("Table does not contain TotalBytes column");
            if (!table.Columns.Contains("TotalBytesDecimal"))
                throw new InvalidOperationException("Table does not contain TotalBytesDecimal column");
            int bytesOrdinal = table.Columns["TotalBytes"].Ordinal;
            int decimalOrdinal = table.Columns["TotalBytesDecimal"].Ordinal;
            bool overFlowOccurred = false;
            long convertedValue;
            foreach (DataRow row in table.Rows)
            {
                try
                {
                    convertedValue = 0;
                    // decimal.ToInt64 truncates toward zero, so 1234.9 becomes 1234. A non-decimal
                    // value such as DBNull becomes 0. A value outside the long range becomes
                    // long.MaxValue, and one warning is logged after the loop.
                    if (row[decimalOrdinal] is decimal)
                        convertedValue = decimal.ToInt64((decimal)row[decimalOrdinal]);
                    row[bytesOrdinal] = convertedValue;
                }
                catch (OverflowException)
                {
                    overFlowOccurred = true;
                    row[bytesOrdinal] = long.MaxValue;
                }
            }
            if (overFlowOccurred)
            {
                log.Warn("Data table contains decimal value which would not fit into 64-bit integer. Using long.MaxValue instead.");
            }
        }
    }
}
