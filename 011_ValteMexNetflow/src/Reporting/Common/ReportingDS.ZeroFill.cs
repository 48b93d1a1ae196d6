using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValteMex.Netflow.Web.Reporting;

namespace ValteMex.Netflow.Reporting.Common
{
    public partial class ReportingDS
    {
        /// <summary>
        /// Adds a zero row to the detail table for each top key (column 0 of the top table) and
        /// each sample time of the period that has none yet, so a chart shows no gaps. The detail
        /// table gets the key and StartTime as its primary key, and later loads merge onto it.
        /// </summary>
        public static void ZeroFill(DataTable topTable, DataTable detailTable, TimePeriod period)
        {
            ZeroFill(topTable, detailTable, period, null, false);
        }

        /// <summary>The SQL generation: samples of GetSampleMinutes over the whole period.</summary>
        public static void ZeroFill(DataTable topTable, DataTable detailTable, TimePeriod period, string resourceName, bool progressiveLoad)
        {
            int sampleMinutes = TimePeriodSettingsHelper.GetSampleMinutes(period);
            ZeroFill(topTable, detailTable, new[] { Tuple.Create(period.StartTime, period.EndTime, sampleMinutes) }, row => true);
        }

        /// <summary>The web generation: all intervals of the period, or only interval <paramref name="fillInterval"/> (1-based).</summary>
        public static void ZeroFill(DataTable topTable, DataTable detailTable, TimePeriodUiDbInfo period, int? fillInterval, bool progressiveLoad)
        {
            ZeroFill(topTable, detailTable, GetIntervals(period, fillInterval), row => true);
        }

        /// <summary>As ZeroFill, for the top rows that the chart shows (<paramref name="addRowToTopKeys"/>).</summary>
        public static void ZeroFillCoreCharts(DataTable topTable, DataTable detailTable, TimePeriodUiDbInfo period, int? fillInterval, bool progressiveLoad, Func<DataRow, bool> addRowToTopKeys)
        {
            ZeroFill(topTable, detailTable, GetIntervals(period, fillInterval), addRowToTopKeys);
        }

        private static IEnumerable<Tuple<DateTime, DateTime, int>> GetIntervals(TimePeriodUiDbInfo period, int? fillInterval)
        {
            var intervals = fillInterval.HasValue ? new[] { period.Intervals[fillInterval.Value - 1] } : period.Intervals;
            return intervals.Select(i => Tuple.Create(i.StartTime, i.EndTime, i.SampleMinutes));
        }

        private static void ZeroFill(DataTable topTable, DataTable detailTable, IEnumerable<Tuple<DateTime, DateTime, int>> intervals, Func<DataRow, bool> includeRow)
        {
            if (topTable.Columns.Count == 0)
                return;
            DataColumn topKey = topTable.Columns[0];
            DataColumn key = detailTable.Columns[topKey.ColumnName] ?? detailTable.Columns.Add(topKey.ColumnName, topKey.DataType);
            DataColumn startTime = detailTable.Columns["StartTime"] ?? detailTable.Columns.Add("StartTime", typeof(DateTime));
            DataColumn totalBytes = detailTable.Columns["TotalBytes"] ?? detailTable.Columns.Add("TotalBytes", typeof(long));
            if (detailTable.PrimaryKey.Length == 0)
                detailTable.PrimaryKey = new[] { key, startTime };

            var keys = topTable.Rows.Cast<DataRow>().Where(r => !r.IsNull(0) && includeRow(r)).Select(r => r[0]).Distinct().ToList();
            foreach (var interval in intervals)
            {
                // Samples are aligned to midnight, as the queries group StartTime into them.
                TimeSpan sample = TimeSpan.FromMinutes(interval.Item3);
                DateTime time = interval.Item1.Date.AddTicks((interval.Item1 - interval.Item1.Date).Ticks / sample.Ticks * sample.Ticks);
                for (; time < interval.Item2; time = time.Add(sample))
                {
                    foreach (object id in keys)
                    {
                        if (detailTable.Rows.Find(new[] { id, time }) != null)
                            continue;
                        DataRow row = detailTable.NewRow();
                        row[key] = id;
                        row[startTime] = time;
                        row[totalBytes] = 0L;
                        detailTable.Rows.Add(row);
                    }
                }
            }
            detailTable.AcceptChanges();
        }
    }
}
