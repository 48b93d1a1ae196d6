/*
 * Runs upkeep on the NetFlow database by calling stored procedures: batched deletion of expired
 * flows, database and file shrinks, index defragmentation and removal of unmonitored-port data.
 * ScheduledDatabaseMaintenance reads last-run times from NetFlowDataBaseMaintenanceStatistic
 * through DatabaseMaintenanceHelper and calls whichever operations are due. The delete, scheduled
 * shrink, index defragmentation and unmonitored-port cleanup then stamp their own row with the
 * server time, so the next scheduled check sees them. Settings are fetched from the database on
 * every property read, with fixed defaults when a value is null or DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DataBaseMaintenance
{
	public static class NetflowDataBaseMaintenance
	{
		#region Constants
		/// <summary>
		/// These names must match existing Operation values in the statistics table, because
		/// UpdateDatabaseMaintenanceStats only updates rows and never inserts them.
		/// </summary>
		private const string _deleteOp = "Expired flows cleanup";
		private const string _shrinkOp = "Database Shrink";
		private const string _defragOp = "Indexes Defragmentation";
        private const string _unmonitoredPortsDataCleanupOp = "Unmonitored port data cleanup";

		private static readonly Log _log = new Log();

	    /// <summary>
	    /// Indexed by the period arguments of ScheduledDatabaseMaintenance: 0 gives 1 day, 1 gives
	    /// 10 and 2 gives 30. Any other index throws IndexOutOfRangeException.
	    /// </summary>
	    private static readonly int[] _days = { 1, 10, 30 };

		#endregion
      private static void RaiseDatabaseMaintenanceOperationPerformedWarning(string message)
      {
         EventsHelper.InsertEvent(message);
      }

	   /// <summary>
	   /// When recordsToProcess is positive it caps the total. For example, 2500 with a step of
	   /// 1000 gives batches of 1000, 1000 and 500, and the loop stops when the remainder reaches
	   /// 0. At zero or below there is no cap, so batches continue until one deletes nothing, the
	   /// time limit passes or an exception occurs.
	   /// </summary>
	   public static void DeleteExpired(int recordsToProcess, int minutesBeforeBailout)
	   {
		   // Duration() makes the period non-negative, so the threshold always lies in the past.
		   var lastDeleteExpired = DatabaseMaintenanceHelper.CompressedDataRetainPeriod;

		   _log.InfoFormat("Deleting expired flows with expiration date over {0} started", DateTime.Now.Add(-lastDeleteExpired.Duration()).ToString());

		   const string sqlText = "EXEC dbo.swsp_RemoveExpiredFlows @DeleteThreshold, @DeleteIncrease, @FlowDeleteCount";

		   var swdFunc = Stopwatch.StartNew();

		   SqlCommand sqlCmd;
		   int iDelSum = 0, iDel;

		   // The step size is read once. Inside the loop it only shrinks to fit the remaining cap.
		   var iCount = DatabaseMaintenanceHelper.DatabaseMaintenanceFlowCorrelationCleanUpRecordCountByOneStep;
		   var bYetFinished = false;
	      do
	      {
            sqlCmd = SqlHelper.GetTextCommand(sqlText);

            try
            {
	            sqlCmd.Parameters.Add("@DeleteIncrease", SqlDbType.Int).Value = 7;
	            // The threshold is recomputed for each batch, so it moves forward with the clock
	            // during a long run.
	            sqlCmd.Parameters.Add("@DeleteThreshold", SqlDbType.DateTime).Value = DateTime.Now.Add(-lastDeleteExpired.Duration());

               // Check if we still have records to process
		         if (recordsToProcess > 0)
		         {
			         // Set amount of records being deleted in this batch
			         iCount = Math.Min(recordsToProcess, iCount);
			         recordsToProcess -= iCount;

			         // Set flag to indicate that all records are processed
                  bYetFinished = (recordsToProcess == 0);
		         }
	            sqlCmd.Parameters.Add("@FlowDeleteCount", SqlDbType.Int).Value = iCount;

	            try
	            {
					using (var rdr = (SqlDataReader)SqlHelper.ExecuteReader(sqlCmd))
					{
						// Only the first row is read, and its column 0 is taken as the number of
						// rows deleted by this batch. The stats row is stamped after every
						// successful batch.
						rdr.Read();
						iDel = DatabaseFunctions.GetInt32(rdr, 0);

						iDelSum += iDel;

						DatabaseMaintenanceHelper.UpdateDatabaseMaintenanceStats(_deleteOp);

						// A batch that deletes nothing ends the loop even if part of the cap is
						// unused.
						if (iDel == 0)
						{
							_log.Info("NetFlow Database Maintenance : All expired endpoints have been cleaned-up.");
							bYetFinished = true;
						}
					}
	            }
	            catch (Exception exc)
	            {
		            // The exception is not rethrown. The summary below is still logged and raised
		            // as an event, carrying the partial total.
		            _log.Error("NetFlow Database Maintenance :Exception occured calling swsp_RemoveExpiredFlows", exc);
		            break;
	            }
            }
            finally
            {
	            // A fresh command is built and disposed for each batch, so its parameters are
	            // never added twice.
	            if (sqlCmd != null) sqlCmd.Dispose();
            }

            // Final check
            if (bYetFinished) break;

            // Check for time span if this procedure should be aborted
            if (minutesBeforeBailout == 0) continue;

            // Get overall elapsed time since start of the loop
            var ts = swdFunc.Elapsed;

            // Convert.ToInt32 rounds rather than truncates. With a 15-minute limit, 15.4 minutes
            // becomes 15 and the loop continues, while 15.6 becomes 16 and it stops. The limit is
            // checked only between batches, so a slow batch can overrun it.
            if (Convert.ToInt32(ts.TotalMinutes) > minutesBeforeBailout)
            {
               break;
            }
         } while (true);

         swdFunc.Stop();

         string msg = string.Format("NetFlow Database Maintenance : Deleted {0} expired endpoints in {1:0.00} seconds.", iDelSum, swdFunc.Elapsed.TotalSeconds);
         _log.Info(msg);
         RaiseDatabaseMaintenanceOperationPerformedWarning(msg);
	   }

	   /// <summary>
	   /// Takes the cap and time limit from settings, which default to 1000 records and 15 minutes.
	   /// </summary>
	   public static void DeleteExpired()
	   {
		   DeleteExpired(DatabaseMaintenanceHelper.DatabaseMaintenanceFlowCorrelationCleanUpRecordCount, DatabaseMaintenanceHelper.DatabaseMaintenanceFlowCorrelationMinutesBeforeBailout);
	   }

		/// <summary>
		/// A missing Operation row leaves dt as DateTime.MinValue, so the elapsed time is huge and
		/// the operation runs. For example, flowCleanUpPeriod 1 means 10 × 24 × 60 = 14400 minutes
		/// must pass.
		/// </summary>
		public static void ScheduledDatabaseMaintenance(bool scheduled, string executionTime, int flowCleanUpPeriod, int databaseMaintenancePeriod)
		{
			var lastExecution = DatabaseMaintenanceHelper.GetLastExecutionTime();
			DateTime dt;

			lastExecution.TryGetValue(_deleteOp, out dt);
			var tsFlowCleanUp = DateTime.Now - dt;
			if (tsFlowCleanUp.TotalMinutes > _days[flowCleanUpPeriod]*24*60)
				DeleteExpired();

			lastExecution.TryGetValue(_shrinkOp, out dt);
			if ((DateTime.Now - dt).TotalMinutes > _days[databaseMaintenancePeriod]*24*60)
				ScheduledShrinkDatabase();

         //Cleanup data from unmonitored ports
         lastExecution.TryGetValue(_unmonitoredPortsDataCleanupOp, out dt);
         // The cleanup runs only while the stored date is exactly 1900-01-01. Once it runs it is
         // stamped with the current time, so this check never fires again, and a missing row never
         // triggers it.
         if(dt.CompareTo(new DateTime(1900,1,1)) == 0)
            UnmonitoredPortsDataCleanup();
		}

		/// <summary>
		/// The procedure returns one row with sizes before and after the shrink and the space
		/// released, all read as doubles.
		/// </summary>
		public static void ScheduledShrinkDatabase()
		{
			_log.Info("Scheduled shrink database...");

			const string sqlText = "EXEC dbo.swsp_ShrinkDataBaseFiles";

			using (var sqlCmd = SqlHelper.GetTextCommand(sqlText))
			using (var rdr = (SqlDataReader)SqlHelper.ExecuteReader(sqlCmd))
			{
				rdr.Read();

				string s = string.Format("Scheduled shrink performed. DB size before shrink {0}MB, DB size after shrink {1}MB, released space {2}MB.",
					DatabaseFunctions.GetDouble(rdr, "FileSizeUsedBefore"),
					DatabaseFunctions.GetDouble(rdr, "FileSizeUsedAfter"),
					DatabaseFunctions.GetDouble(rdr, "ReleaseSpace"));

				_log.Info(s);
				RaiseDatabaseMaintenanceOperationPerformedWarning(s);
				DatabaseMaintenanceHelper.UpdateDatabaseMaintenanceStats(_shrinkOp);
			}
		}

		public static void ShrinkDatabaseFile(string filename)
		{
			_log.InfoFormat("Shrink database file {0}", filename);

			// Rejects null, empty and whitespace-only names before any database call.
			if (string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(filename.Trim()))
			{
				_log.WarnFormat("Empty FileGroupName as an argument for shrinking procedure!");
				return;
			}

			const string sqlText = "EXEC dbo.swsp_ShrinkDataBaseOneFile @DBFileName";

			using (var sqlCmd = SqlHelper.GetTextCommand(sqlText))
			{
				sqlCmd.Parameters.Add("@DBFileName", SqlDbType.VarChar)
					.Value = filename;

				SqlHelper.ExecuteNonQuery(sqlCmd);
			}
		}

		public static void DefragIndexes(float percentage)
		{
			_log.InfoFormat("Defrag indexes with fragmentation percent over {0}", percentage);

			const string sqlText = "EXEC dbo.swsp_NetFlowIndexDefragmentation @maxfrag";

			using (var sqlCmd = SqlHelper.GetTextCommand(sqlText))
			{
				sqlCmd.Parameters.Add("@maxfrag", SqlDbType.Float)
					.Value = percentage;

				SqlHelper.ExecuteNonQuery(sqlCmd);
			}

			_log.Info("Indexes de-fragmentation completed!");
			DatabaseMaintenanceHelper.UpdateDatabaseMaintenanceStats(_defragOp);
		}

		/// <summary>
		/// Works on one index chosen by object and index id, and does not update the maintenance
		/// statistics.
		/// </summary>
		public static void DefragTableIndexes(int objectId, int indexId)
		{
			_log.InfoFormat("Defrag table {0} index {1}", objectId, indexId);

			const string sqlText = "EXEC dbo.swsp_NetFlowTableIndexDefragmentation @objectid, @indexid";

			using (var sqlCmd = SqlHelper.GetTextCommand(sqlText))
			{
				sqlCmd.Parameters.Add("@objectid", SqlDbType.Int)
					.Value = objectId;
				sqlCmd.Parameters.Add("@indexid", SqlDbType.Int)
					.Value = indexId;

				SqlHelper.ExecuteNonQuery(sqlCmd);
			}

			_log.InfoFormat("Index {0} within table {1} de-fragmentation completed!", indexId, objectId);
		}

	    public static void UnmonitoredPortsDataCleanup()
	    {
            var swdFunc = new Stopwatch();
            swdFunc.Start();
            const string sqlText = "EXEC swsp_RemoveAllUnmonitoredPortData";

            int iDelSum;
            using (var sqlCmd = SqlHelper.GetTextCommand(sqlText))
            {
                // The scalar is unboxed directly to int, so a null or non-int result throws before
                // the stats are stamped.
                iDelSum = (int)SqlHelper.ExecuteScalar(sqlCmd);
            }

            swdFunc.Stop();

            DatabaseMaintenanceHelper.UpdateDatabaseMaintenanceStats(_unmonitoredPortsDataCleanupOp);

            string msg = string.Format("NetFlow Database Maintenance : Deleted {0} rows with data from unmonitored ports in {1:0.00} seconds.",
                                       iDelSum, swdFunc.Elapsed.TotalSeconds);
            _log.Info(msg);
            RaiseDatabaseMaintenanceOperationPerformedWarning(msg);
	    }
	}

   /// <summary>
   /// Writes a message as an event in which node, object id, object type and event type are fixed,
   /// so only the text varies.
   /// </summary>
   internal static class EventsHelper
   {
      public static void InsertEvent(string message)
      {
         const string sqlText =
            "EXEC dbo.swsp_EventsIns @NetworkNode, @NetObjectID, @NetObjectType, @EventType, @Message";

         using (var cmd = SqlHelper.GetTextCommand(sqlText))
         {
            cmd.Parameters.Add("@NetworkNode", SqlDbType.Int)
               .Value = 0;
            cmd.Parameters.Add("@NetObjectID", SqlDbType.Int)
               .Value = 0;
            cmd.Parameters.Add("@NetObjectType", SqlDbType.Char, 1)
               .Value = "";
            cmd.Parameters.Add("@EventType", SqlDbType.Int)
               .Value = 304;
            cmd.Parameters.Add("@Message", SqlDbType.Text)
               .Value = message;

            SqlHelper.ExecuteNonQuery(cmd);
         }
      }
   } 


	public static class DatabaseMaintenanceHelper
	{
		/// <summary>
		/// NOLOCK allows uncommitted rows to be read. A duplicate Operation value makes
		/// Dictionary.Add throw, and a NULL LastExecuted makes GetDateTime throw.
		/// </summary>
		internal static IDictionary<string, DateTime> GetLastExecutionTime()
		{
			IDictionary<string, DateTime> result = new Dictionary<string, DateTime>();

			const string sqlText =
				@"Select Operation, LastExecuted
                           From NetFlowDataBaseMaintenanceStatistic WITH (NOLOCK)";

			using (var sqlCmd = SqlHelper.GetTextCommand(sqlText))
			using (IDataReader rdr = SqlHelper.ExecuteReader(sqlCmd))
			{
				while (rdr.Read()) result.Add(rdr.GetString(0), rdr.GetDateTime(1));
			}

			return result;
		}

		/// <summary>
		/// Opens its own connection rather than using SqlHelper. ExecuteScalar returns the first
		/// column of the first row, or null when there are no rows.
		/// </summary>
		public static object GetSettingValue(string settingName)
		{
			const string sql = @"EXEC dbo.swsp_NetFlowGlobalSettingsGetSettings @key";

			object result;

			using (var cn = DatabaseFunctions.OpenNewDatabaseConnection())
			using (var cmd = new SqlCommand(sql, cn))
			{
				cmd.Parameters.AddWithValue("@key", settingName);

				result = cmd.ExecuteScalar();
			}

			return result;
		}

		public static TimeSpan CompressedDataRetainPeriod
		{
			get
			{
				//RetainCompressedDataInDays
				object s = GetSettingValue("RetainCompressedDataInDays");
				// Convert.ToInt16 overflows above 32767 days. Without a setting the period is 60
				// days.
				if (s != null && s != DBNull.Value)
					return TimeSpan.FromDays(Convert.ToInt16(s));

				return TimeSpan.FromDays(60.0D);
			}
		}

		/// <summary>
		/// GetDate() uses the database server's clock, while ScheduledDatabaseMaintenance compares
		/// against the local DateTime.Now, so clock differences shift the schedule.
		/// </summary>
		internal static void UpdateDatabaseMaintenanceStats(string keyName)
		{
			const string sqlText = @"Update NetFlowDataBaseMaintenanceStatistic 
                 Set LastExecuted = GetDate() 
                 Where Operation=@OpName";

			using (var sqlCmd = SqlHelper.GetTextCommand(sqlText))
			{
				sqlCmd.Parameters.AddWithValue("@OpName", keyName);
				SqlHelper.ExecuteNonQuery(sqlCmd);
			}
		}

		/// <summary>
		/// Each read queries the database, and the default is 1000.
		/// </summary>
		public static int DatabaseMaintenanceFlowCorrelationCleanUpRecordCount
		{
			get
			{
				object s = GetSettingValue("DatabaseMaintenanceCleanUpRecordCount");

				return (s != null && s != DBNull.Value) ? Convert.ToInt32(s) : 1000;
			}
		}

		/// <summary>
		/// Each read queries the database, and the default is 15 minutes. A value of 0 removes the
		/// time limit in DeleteExpired.
		/// </summary>
		public static int DatabaseMaintenanceFlowCorrelationMinutesBeforeBailout
		{
			get
			{
				object s = GetSettingValue("DatabaseMaintenanceMinutesBeforeBailout");

				return (s != null && s != DBNull.Value) ? Convert.ToInt32(s) : 15;
			}
		}

		public static int DatabaseMaintenanceFlowCorrelationCleanUpRecordCountByOneStep
		{
			get
			{
				object s = GetSettingValue("DatabaseMaintenanceFlowCorrelationCleanUpRecordCountByOneStep");

				return (s != null && s != DBNull.Value) ? Convert.ToInt32(s) : 1000;
			}
		}

	}
}
