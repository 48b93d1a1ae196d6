/*
 * Rolls flow summary rows from the level below up into coarser blocks at this collapse level, one
 * block at a time, until it reaches intervals that are older than AgeToTrigger. CollapseFlows
 * picks the range and walks through it. For each block, CollapseFlowsForInterval aligns the block
 * and runs DoCollapse, DoDelete and UpdateLastIntervalProcessed in one transaction on a shared
 * connection. Subclasses supply the block width, the stored progress marker and the way it is
 * saved. The marker saved with each block is where the next run resumes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    internal abstract class CollapseSummary : Collapse
    {
        /// <summary>
        /// Width of one output block. It is converted to a count of source intervals and used to
        /// align the start of each block.
        /// </summary>
        protected abstract TimeSpan CollapseRange { get; }

        protected abstract int GetLastIntervalProcessed();

        protected abstract void UpdateLastIntervalProcessed(int lastIntervalProcessed, SqlConnection connection,
            SqlTransaction transaction);

        public CollapseSummary(NetFlowSummaryDAL summaryDAL,
            Dictionary<string, object> settings)
            : base(summaryDAL, settings)
        {
        }

        public override int CollapseFlows()
        {
            if (!Enabled) return 0;
            using (var connection = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                // Resumes one past the last interval saved by UpdateLastIntervalProcessed. The
                // target is the newest interval old enough to collapse.
                int lastIntervalProcessed = GetLastIntervalProcessed() + 1;
                int targetInterval = Interval.FromDateTime(DateTime.Now - AgeToTrigger);

                // Stops with an error when the progress marker is so stale that the loop would
                // walk more than ten years of intervals.
                if (targetInterval - lastIntervalProcessed > Interval.FromTimeSpan(TimeSpan.FromDays(3650)))
                {
                    throw new SWException("LastIntervalProcessed is more than 10 years old!");
                }

                int counter = 0;
                int result = 0;

                // The loop advances only through GetNextOldestInterval below. It ends once that
                // call returns an interval past targetInterval, or when one of the breaks fires.
                for (int interval = lastIntervalProcessed; interval <= targetInterval;)
                {
                    // Level 2 yields when the PDU limiter asks for limitation, leaving the
                    // remaining intervals for a later run.
                    if (Level == 2 && NetflowPDULimiterManager.Instance.NeedLimitation)
                    {
                        Collapse._log.InfoFormat("Level 2 is interrupted, because limitation is requested");
                        break;
                    }

                    // result adds up deleted source rows, because CollapseFlowsForInterval returns
                    // the DoDelete count.
                    result += CollapseFlowsForInterval(interval, connection);
                    // counter is never negative, so at level 3 exactly one block is collapsed per
                    // call.
                    if (Level == 3 && counter >= 0) break;
                    if(!IsCollapseEngine()) break;

                    interval = _summaryDAL.GetNextOldestInterval(Level - 1, interval, connection);
                    counter++;
                }
                return result;
            }
        }

        private int CollapseFlowsForInterval(int startInterval, SqlConnection connection)
        {
            int intervalsToCollapse = Interval.FromTimeSpan(CollapseRange);
            // Example with 60 source intervals per block: a start of 125 becomes 120, and the
            // block covers 120 to 179.
            startInterval -= (startInterval % intervalsToCollapse);
            int endInterval = (startInterval + intervalsToCollapse) - 1;

            _log.InfoFormat("Performing level {0} collapse for source intervals {1} to {2}", Level, startInterval, endInterval);

            // The collapse, the delete and the marker update commit together. A failure leaves
            // both the source rows and the marker unchanged, so the same block is tried again on
            // the next run.
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                int result = 0;
                try
                {
                    DoCollapse(startInterval, endInterval, connection, transaction);

                    result = DoDelete(startInterval, endInterval, connection, transaction);

                    UpdateLastIntervalProcessed(endInterval, connection, transaction);

                    transaction.Commit();
                }
                catch (Exception)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception ex)
                    {
                        _log.Error("Transaction rollback threw an exception.", ex);
                    }
                    // A failed rollback is only logged, and the original exception is rethrown.
                    throw;
                }
                return result;
            }
        }

        protected virtual int DoCollapse(int startInterval, int endInterval, SqlConnection connection, SqlTransaction transaction)
        {
            int result = _summaryDAL.CollapseFlows(startInterval, endInterval, Level - 1, connection, transaction);

            // Both performance counters receive the count of rows written by the collapse, not the
            // count deleted.
            SWPerfMonCounters.IncrementCounter("Collapsed Records Per Second", (long)result);
            SWPerfMonCounters.IncrementCounter("Total Collapsed Records", (long)result);

            return result;
        }

        protected virtual int DoDelete(int startInterval, int endInterval, SqlConnection connection, SqlTransaction transaction)
        {
            return _summaryDAL.DeleteFlowsByIntervalRange(Level - 1, startInterval, endInterval, connection, transaction);
        }
    }
}
