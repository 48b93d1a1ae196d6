using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ValteMex.Netflow.Reporting
{
	/// <summary>
	/// Static helpers for formatting netflow report rows
	/// </summary>
	public static class FormattingHelper<T>
		where T : INetflowReportRow
	{
		// default value for null cells in pivot table
		const int DefaultValue = 0;
		
        /// <summary>
        /// Comma separated list of rows. For example for TopX list of entities. Used for passing as parameter to query.
        /// </summary>
        /// <param name="report"></param> 
		/// <param name="entityName"></param> name of netflow report row candidate for table column names
		/// <returns></returns>
		public static string FormatDelimitted(IEnumerable<T> report, string entityName)
		{
			return FormatDelimitted(report, entityName, string.Empty);
		}

        /// <summary>
        /// Comma delimitted list. Quotes can be used to create properly formatted SQL query.
        /// </summary>
        /// <param name="report"></param> 
		/// <param name="entityName"></param> name of netflow report row candidate for table column names
		/// <param name="quoteChar"></param>
		/// <returns></returns>
		public static string FormatDelimitted(IEnumerable<T> report, string entityName, string quoteChar)
		{
			StringBuilder sb = new StringBuilder();
			bool addDelimiter = false;

			bool quote = !String.IsNullOrEmpty(quoteChar);

			foreach (T row in report)
			{
				if(addDelimiter) sb.Append(", ");
				if (quote) sb.Append(quoteChar);
				// Values have any quote character doubled, and a null value gives an
				// empty entry; an empty report gives an empty string, which callers read as "no
				// restriction".
				string value = Convert.ToString(row.GetValue(entityName));
				if (quote) value = value.Replace(quoteChar, quoteChar + quoteChar);
				sb.Append(value);
				if (quote) sb.Append(quoteChar);

				addDelimiter = true; 
			}

			return sb.ToString();
		}

		/// <summary>
		/// Creates DataTable which is neccessary for pivoting - one row per key(date) and more columns for
		/// each entity(column)
		/// </summary>
		/// <returns></returns>
		static DataTable CreateStatsTable()
		{
			DataTable fillTable = new DataTable();
			// time is also key
			DataColumn keyColumn = fillTable.Columns.Add("DT", typeof(DateTime));
			// DT is the primary key, so adding a second row with the same time throws; rows with
			// equal keys must therefore come from the reader in one run.
			fillTable.PrimaryKey = new DataColumn[] { keyColumn };
			keyColumn.Unique = true;

			// it should be sorted by time in descending order
			fillTable.DefaultView.Sort = "DT DESC";

			return fillTable;
		}
		

		/// <summary>
		/// Pivot
		/// </summary>
		/// <param name="fillTable">Result data table</param>
		/// <param name="dataValues">Reader conatin overall values</param>
		/// <param name="keyColumn">Name of the column contains a key (date in our case) </param>
		/// <param name="pivotNameColumn">Name of the column contains a primary information - as column name will be used</param>
		/// <param name="pivotValueColumn">Name of the column contains a pivoted information - as column value will be used</param>
		public static void Pivot(out DataTable fillTable, IDataReader dataValues, string keyColumn, string pivotNameColumn, string pivotValueColumn)
		{
			// Builds a new table on each call; the out parameter is set before any reading, so a
			// caller gets a table even if reading fails part way through.
			fillTable = CreateStatsTable();

			DataRow row = null;
			// A marker that no real key text can equal, so the first row read always starts a new
			// table row.
			string lastKeyValue = "//dummy//";
			int pivotValueColumnOrd, pivotColumnOrd, keyColumnOrd;
			bool firstRow = true;

			pivotValueColumnOrd = dataValues.GetOrdinal(pivotValueColumn);
			pivotColumnOrd = dataValues.GetOrdinal(pivotNameColumn);
			keyColumnOrd = dataValues.GetOrdinal(keyColumn);

			// pivot statistics into columns
			while(dataValues.Read())
			{
				// start new row (new time period)
				if (dataValues[keyColumnOrd].ToString() != lastKeyValue)
				{
					if(!firstRow)
					{
						// save the last row created
						fillTable.Rows.Add(row);
					}

					// create new row and add primary key & entity name column.
					row = fillTable.NewRow();
					firstRow = false;

					lastKeyValue = dataValues[keyColumnOrd].ToString();
					// Writes to the DT column of the new table whatever name keyColumn has, so
					// keyColumn must be "DT".
					row[keyColumn] = dataValues[keyColumnOrd]; 
				}

				// rest of columns - one column per entity
				string pivotColumnName = dataValues[pivotColumnOrd].ToString();

				// column could exist
				int colIndex = fillTable.Columns.IndexOf(pivotColumnName);
				if (colIndex < 0)
				{
					// New columns take the value column's type, and cells left empty for an entity
					// in a slot get 0.
					DataColumn createdColumn = fillTable.Columns.Add(pivotColumnName, dataValues.GetFieldType(pivotValueColumnOrd)); // faster then GetOrdinal
					createdColumn.DefaultValue = DefaultValue;
					colIndex = createdColumn.Ordinal;
				}
				// If one slot has two reader rows with the same pivot name, the later value
				// replaces the earlier one instead of adding to it.
				row[colIndex] = dataValues[pivotValueColumnOrd]; // faster then GetOrdinal
			}

			// save the last row 
			if(row != null) fillTable.Rows.Add(row);

			// Closes the reader, which the caller passed in.
			dataValues.Close();
		}
	}
}
