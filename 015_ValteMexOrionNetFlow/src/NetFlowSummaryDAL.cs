using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Logging;
using System;
using System.Data;
using ValteMex.Orion.NetFlow;

namespace ValteMex.Orion.NetFlow
{
	class NetFlowSummaryDAL
	{
		private static readonly Log log = new Log();

		/// <summary>	
		/// Deletes flow table by collapse level and a range of intervals using the same connection as DataProcessor
		/// </summary>
		/// <param name="collapseLevel">Source table to delete rows from (1 - 3)</param>
		/// <param name="startInterval">Starting Interval (inclusive) to delete</param>
		/// <param name="endInterval">Ending Interval (inclusive) to delete</param>
		/// <param name="connection">Connection to use for operation</param>
		/// <returns>Number of rows deleted</returns>
		public int DeleteFlowsByIntervalRange(int collapseLevel, int startInterval, int endInterval, SqlConnection connection, SqlTransaction transaction)
		{
			// The level is mapped to a fixed table name before it reaches the SQL text, so only
			// the three summary tables can be touched.
			return DeleteFlowsByIntervalRange(GetTableName(collapseLevel), startInterval, endInterval, connection, transaction);
		}


		#region Helpers


		/// <summary>
		/// Table names are built into SQL text, so this switch is the only guard on them; levels
		/// outside 1 to 3 throw.
		/// </summary>
		protected static string GetTableName(int collapseLevel)
		{
			switch (collapseLevel)
			{
				case 1:
				case 2:
				case 3:
					return "NetFlowSummary" + collapseLevel;
				default:
					throw new ArgumentOutOfRangeException("collapseLevel", collapseLevel, "Collapse level must be between 1 and 3");
			}
		}

		protected static int DeleteFlowsByIntervalRange(string sourceTable, int startInterval, int endInterval, SqlConnection connection, SqlTransaction transaction)
		{
			// BETWEEN includes both ends, so startInterval and endInterval rows are both deleted.
			string sqlDeleteTemplate = string.Format(@"DELETE FROM {0}
				WHERE [Interval] BETWEEN @StartInterval AND @EndInterval", sourceTable);

			using (SqlCommand dbCommand = SqlHelper.GetTextCommand(sqlDeleteTemplate))
			{
				dbCommand.Parameters.AddWithValue(@"StartInterval", startInterval);
				dbCommand.Parameters.AddWithValue(@"EndInterval", endInterval);

				// Runs inside the caller's transaction so a failed collapse can roll back the
				// delete with it.
				int deleted = SqlHelper.ExecuteNonQuery(dbCommand, connection, transaction);

				log.InfoFormat("{0} rows deleted from {1}", deleted, sourceTable);
				return deleted;
			}
		}
		#endregion //Helpers

		/// <summary>
		/// Gets the next oldest interval that we have already processed flow for, so that we don't have to step back in 1 minute intervals
		/// </summary>
		/// <param name="collapseLevel">The collapse level of the table to look in</param>
		/// <param name="lastProcessed">The interval we just processed</param>
		/// <param name="connection">SQL connection to use</param>
		/// <returns>The interval</returns>
		public int GetNextOldestInterval(int collapseLevel, int lastProcessed, SqlConnection connection)
		{
			const string nextIntervalTemplate = "SELECT MIN(Interval) FROM {0} WHERE Interval>@LastProcessed";
			string nextIntervalSQL = string.Format(nextIntervalTemplate,GetTableName(collapseLevel));
			using (SqlCommand dbCommand = SqlHelper.GetTextCommand(nextIntervalSQL))
			{
				dbCommand.Parameters.AddWithValue(@"LastProcessed", lastProcessed);
				object minTime = SqlHelper.ExecuteScalar(dbCommand,connection);
				// MIN over no rows yields DBNull, not an int, which falls through to the sentinel
				// below.
				if (minTime is int)
				{
					return (int)minTime;
				}
				// int.MaxValue means no later interval exists in that table.
				return int.MaxValue; 
			}
		}

		public int CollapseFlows(int startInterval, int endInterval, int sourceLevel, SqlConnection connection, SqlTransaction transaction)
		{
			// Level 3 has no next table, so sourceLevel 3 throws from GetTableName; valid source
			// levels are 1 and 2.
			return CollapseFlows(startInterval, endInterval, GetTableName(sourceLevel), GetTableName(sourceLevel + 1), connection, transaction);
		}

		private static int CollapseFlows(int startInterval, int endInterval, string sourceTable, string destinationTable, SqlConnection connection, SqlTransaction transaction)
		{
			using (SqlCommand dbCommand = SqlHelper.GetStoredProcCommand("swsp_NetFlowSummaryCollapseQuery"))
			{
				dbCommand.Parameters.Add("@SourceTable", SqlDbType.VarChar, 30).Value = sourceTable;
				dbCommand.Parameters.Add("@DestinationTable", SqlDbType.VarChar, 30).Value = destinationTable;
				dbCommand.Parameters.Add("@StartInterval", SqlDbType.Int).Value = startInterval;
				dbCommand.Parameters.Add("@EndInterval", SqlDbType.Int).Value = endInterval;
				// The collapsed rows are stamped with the start of the range they summarize.
				dbCommand.Parameters.Add("@ResultingInterval", SqlDbType.Int).Value = startInterval;

				int resultAffected = SqlHelper.ExecuteNonQuery(dbCommand,connection,transaction);
				
				log.InfoFormat("{0} rows added to {1}", resultAffected, destinationTable);
				return resultAffected;
			}
		}
	}
}
