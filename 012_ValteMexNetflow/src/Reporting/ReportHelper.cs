using System;
using System.Data;
using System.Web;
using ValteMex.Logging;
using ValteMex.Netflow.Web;
using ValteMex.Netflow.Web.Settings;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Summary description for ReportHelper
    /// </summary>
    public static class ReportHelper
    {
        public static string CorrectSummaryFilter(string filter)
        {
            // The text to remove must match exactly, including the two spaces after AND.
            return filter.Replace("AND  (NodeID=0) ", String.Empty).Replace("StartTime", "DateTime");
        }

        public static void SetRealTimePeriod(FilterCollection filters)
        {
            // lets show only last 15 minutes samples (to have about 96 rows)
            if (filters.Period.RelativeQuantity > 15)
            {
                // Only shortens the period; a period of 15 or less is kept as it is.
                filters.Period = new TimePeriod("Last 15 Minutes");
            }
        }

        public static void FixTableColumnOrder(DataTable table, TopObjectsReport report, string key)
        {
            // Starts at 1 because column 0 is DT.
            int ord = 1;
            foreach (INetflowReportRow row in report)
            {
                // Returns -1 if the report has a row with no matching column; such a row is
                // skipped.
                int colNumber = table.Columns.IndexOf(row.GetValue(key).ToString());
                if (colNumber < 0)
                {
                    continue;
                }

                if (colNumber != ord)
                {
                    table.Columns[colNumber].SetOrdinal(ord);
                }

                ord += 1;
            }
        }
    }
}
