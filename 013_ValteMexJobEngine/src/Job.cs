/*
 * Abstract base for jobs that keeps the JobDescription supplied at construction and a manual-reset
 * cancel event. Subclasses implement Execute and can poll or wait on CancelEvent to notice
 * cancellation. Cancel sets the event, and nothing here resets it, so it stays signaled from then
 * on.
 */
using System;
using System.Threading;
using ValteMex.JobEngine.Streaming;

namespace ValteMex.JobEngine {
    /// <summary>
    /// Base class for jobs, implements the IJob interface
    /// </summary>
    public abstract class Job: IJob {
        /// <summary>
        /// Initializes a new instance of Job
        /// </summary>
        /// <param name="jobConfiguration">Job description</param>
        public Job (JobDescription jobConfiguration) {
            // A null description is rejected, so Configuration is never null for a constructed
            // job.
            if (jobConfiguration == null) {
                throw new ArgumentNullException("jobConfiguration");
            }

            this.jobConfiguration = jobConfiguration;
        }

        #region Abstract Part

        public abstract void Execute(IJobResultStorage output);

        #endregion

        #region Virtual Part

        public virtual void Cancel() {
            // Setting a ManualResetEvent releases all current and later waiters, so repeated
            // Cancel calls have no further effect.
            cancel.Set();
        }

        #endregion

        #region Non-Virtual Part

        protected WaitHandle CancelEvent {
            get {
                return cancel;
            }
        }

        protected JobDescription Configuration {
            get {
                return jobConfiguration;
            }
        }

        #endregion

        #region Private Part

        private JobDescription jobConfiguration;
        /// <summary>
        /// Starts unsignaled.
        /// </summary>
        private ManualResetEvent cancel = new ManualResetEvent(false);

        #endregion
    }
}
