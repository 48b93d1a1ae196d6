/*
 * Reshapes report tables for charts and legends. AdjustAreaChartData pivots rows of key, time and
 * value into one row per time point, with one long column per top-table key, then renames those
 * columns to display names; the progressive overloads also blank the interval-start row when it
 * sums to zero. CalculateLegendColor ranks chosen top-table rows and writes HTML colours from
 * Chart.LegendColor into a Color column, which GenerateColorBox turns into a legend swatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.Chart2;
using System.Drawing;

namespace ValteMex.Netflow.Web.Utility
{
	public class DataTransformationHelper
	{
		public static DataTable AdjustAreaChartData(DataTable topTable, DataTable ntaTable,
				string startIntervalTime, bool isProgressive)
		{
			return AdjustAreaChartData(topTable, ntaTable, startIntervalTime, isProgressive, false);
		}

		/// <summary>
		/// Builds the pivot, then, when isProgressive is set, clears the row at startIntervalTime
		/// if all its values sum to zero.
		/// </summary>
		public static DataTable AdjustAreaChartData(DataTable topTable, DataTable ntaTable,
				string startIntervalTime, bool isProgressive, bool orderLegendByName)
		{
			DataTable chartData = AdjustAreaChartData(topTable, ntaTable, orderLegendByName);

			if (isProgressive)
			{
				UpdateChartData(chartData, startIntervalTime);
			}

			return chartData;
		}

		public static DataTable AdjustAreaChartData(DataTable topTable, DataTable ntaTable)
		{
			return AdjustAreaChartData(topTable, ntaTable, false);
		}

		/// <summary>
		/// Top-table rows must implement IReportRow, since the foreach casts to it. ntaTable is
		/// read by position: column 0 is the key, 1 the timestamp and 2 the value. Its rows must be
		/// grouped by timestamp, because a new output row starts whenever the timestamp differs
		/// from the previous row's; a timestamp seen again later would add a second row with the
		/// same primary key and throw.
		/// </summary>
		public static DataTable AdjustAreaChartData(DataTable topTable, DataTable ntaTable, bool orderLegendByName)
		{
			DataTable chartData = null;
			chartData = new DataTable();
			if (topTable.Rows.Count == 0)
			{
				return chartData;
			}
			// Add new columns.
			chartData.Columns.Add("DT", typeof(DateTime));
			// DT is the primary key, so each timestamp may appear only once.
			chartData.PrimaryKey = new DataColumn[] { chartData.Columns[0] };

			List<string> linesName = new List<string>();
			foreach (IReportRow row in topTable.Rows)
			{
				linesName.Add(row.Key.ToString());
			}

			if (orderLegendByName)
			{
				linesName.Sort();
			}

			// Add columns for according to linesName
			foreach (string name in linesName)
			{
				// Repeated keys share one column.
				if (!chartData.Columns.Contains(name))
				{
					chartData.Columns.Add(name, typeof(long));
				}
			}			
			// Returning here skips the renaming below, so the columns keep their key names.
			if (topTable.Rows.Count == 0 || ntaTable.Rows.Count == 0)
			{
				return chartData;
			}
			// Add new row
			DataRow dataRow = chartData.NewRow();
			dataRow[0] = ntaTable.Rows[0][1];

			for (int i = 0; i < ntaTable.Rows.Count; i++)
			{
				DataRow row = ntaTable.Rows[i];
				if (!dataRow[0].Equals(row[1]))
				{
					// New datetime.
					chartData.Rows.Add(dataRow);
					dataRow = chartData.NewRow();
					dataRow[0] = row[1];
				}

				// Only add this data if column exists
				if (dataRow.Table.Columns.Contains(row[0].ToString()))
				{
					dataRow[0] = row[1];
					dataRow[row[0].ToString()] = row[2];
				}
			}

			chartData.Rows.Add(dataRow);

            // Renames each key column to its row's Name, adding a counter for names that are equal
            // ignoring case: two rows named "HTTP" give "HTTP" and "HTTP (2)". renamedKeys skips a
            // repeated key, whose column has already been renamed.
            Dictionary<string, int> usedNames = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
            HashSet<string> renamedKeys = new HashSet<string>();

            foreach (IReportRow row in topTable.Rows)
            {
                if (!renamedKeys.Add(row.Key.ToString()))
                {
                    continue;
                }

                if (usedNames.ContainsKey(row.Name))
                {
                    usedNames[row.Name]++;

                    chartData.Columns[row.Key.ToString()].ColumnName = string.Format("{0} ({1})", row.Name, usedNames[row.Name]);
                }
                else
                {
                    chartData.Columns[row.Key.ToString()].ColumnName = row.Name;
                    usedNames[row.Name] = 1;
                }
            }

            return chartData;
		}

		/// <summary>
		/// Parses startIntervalTime and drops its seconds. For the matching row, unless it is the
		/// first, it sets every value to DBNull when the values sum to 0.
		/// </summary>
		private static void UpdateChartData(DataTable chartData, string startIntervalTime)
		{
			// update start time period
			DateTime intervalTime = DateTime.Parse(startIntervalTime);
			intervalTime = intervalTime.AddSeconds(-intervalTime.Second);

			for (int i = 0; i < chartData.Rows.Count; i++)
			{
				DataRow row = chartData.Rows[i];
				// Requiring i > 0 leaves the first row untouched.
				if (DateTime.Parse(row[0].ToString()).Equals(intervalTime) && i > 0)
				{
					long total = 0;
                    for (int k = 1; k < row.ItemArray.Length; k++)
					{
						// A null cell counts as zero.
						if (!row.IsNull(k))
						{
							total += long.Parse(row[k].ToString());
						}
					}

					if (total == 0)
					{
                        for (int k = 1; k < row.ItemArray.Length; k++)
						{
							row[k] = DBNull.Value;
						}
					}
				}
			}
		}

        /// <summary>
        /// Sorts the rows that match additionalSelect by columnKey and colours them by rank.
        /// additionalSelect may be empty, which selects all rows, but not null. Rows left out keep
        /// no colour, or one written earlier.
        /// </summary>
        public static void CalculateLegendColor(DataTable topTable, bool areaChart, string columnKey, string additionalSelect, bool orderByASC)
        {
            if(null == topTable)
            {
                throw new ArgumentNullException("topTable");
            }

            if(string.IsNullOrEmpty(columnKey))
            {
                throw new ArgumentNullException("columnKey");
            }
            
            if(-1 == topTable.Columns.IndexOf(columnKey))
            {
                throw new ArgumentException(
                    string.Format("column {0} not found", columnKey)
                    );
            }

            if(-1 == topTable.Columns.IndexOf("TotalBytes"))
            {
                throw new ArgumentException("column TotalBytes not found");
            }

            if(null == additionalSelect)
            {
                throw new ArgumentNullException("additionalSelect  can be null only empty");
            }

            string colorCalculateSortByOrder = "DESC";
            if(orderByASC)
            {
                colorCalculateSortByOrder = "ASC";
            }

            DataRow[] selectRows = topTable.Select(additionalSelect,
                string.Format("{0} {1}", columnKey, colorCalculateSortByOrder));

            if (!areaChart)
            {
                // When areaChart is false, rows under 3% of the selected TotalBytes sum are
                // dropped: totals 970 and 30 keep both, since 30 / 1000 is exactly 0.03.
                // TotalBytes must hold non-null long values for Field<long>. If the sum is 0 every
                // share is NaN, no row passes, and the fallback below colours all rows.
                double fullTotal = selectRows.AsEnumerable().Sum(n => n.Field<long>("TotalBytes"));
                IEnumerable<DataRow> rowMoreThen3Percent = selectRows.AsEnumerable().Where(r => r.Field<long>("TotalBytes") / fullTotal >= .03);

                selectRows = rowMoreThen3Percent.ToArray();
            }

            if (selectRows.Length == 0)
            {
                selectRows = topTable.Select("", string.Format("{0} {1}", columnKey, colorCalculateSortByOrder));
            }

            if (-1 == topTable.Columns.IndexOf("Color"))
            {
                topTable.Columns.Add(new DataColumn("Color"));
            }

            for(int i = 0; i < selectRows.Length; i++)
            {
                // The index is the rank, so colours follow the sort order.
                selectRows[i]["Color"] = ColorTranslator.ToHtml(ValteMex.Netflow.Web.Chart2.Chart.LegendColor(i));
            }
        }

        /// <summary>
        /// Accepts a DataRow or a DataRowView. Anything else, a table without a Color column, or an
        /// empty colour yields an empty string.
        /// </summary>
        public static string GenerateColorBox(object dataItem)
        {
            DataRow row = null;

            if (dataItem is DataRow)
            {
                row = (DataRow)dataItem;
            }
            else if (dataItem is DataRowView)
            {
                row = ((DataRowView)dataItem).Row;
            }

            if (row != null && row.Table.Columns.Contains("Color"))
            {
                string colorHex = row["Color"].ToString();
                if (string.IsNullOrEmpty(colorHex))
                {
                    return "";
                }

                return string.Format("<div class='ChartLegendBox' style='background-color:{0}'></div>", colorHex);
            }

            return "";
        }
	}
}
