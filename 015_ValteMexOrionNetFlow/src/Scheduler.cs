using ValteMex.Logging;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Runs scheduled routines in a new thread.
    /// </summary>
    public partial class  Scheduler
    {
        private readonly List<ScheduledTask> _taskList = new List<ScheduledTask>();
        private static readonly Log _log = new Log();
        private static readonly Scheduler _instance = new Scheduler();
        private Thread thread;

        public static Scheduler Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Runs the tasks registered with this scheduler.
        /// This function blocks until AppContext.ShuttingDownEvent is signaled.
        /// </summary>
        public void Run()
        {
            // Run needs at least one task; with none, GetNextRunTime would return
            // DateTime.MaxValue and the wait would have no real due time.
            if (_taskList.Count == 0)
                throw new InvalidOperationException("No tasks registered with the scheduler.");

            while(true)
            {
                // This is the earliest due time of all tasks. For example, with tasks due at
                // 10:00:05 and 10:01:00, the thread wakes at about 10:00:05.020.
                DateTime nextRunTime = GetNextRunTime();

                // Get the number of milli-seconds to sleep.
                TimeSpan sleepInterval = nextRunTime - DateTime.Now;
                // An overdue task makes the difference negative, so it is clamped to zero to give
                // WaitOne a valid timeout.
                if (sleepInterval < TimeSpan.Zero)
                    sleepInterval = TimeSpan.Zero;
                // Add a little extra time to the sleep interval, so that we don't wake up too soon.
                // This can be important if we want the task run time to line up to an even minute, for example.
                sleepInterval = sleepInterval.Add(TimeSpan.FromMilliseconds(20));

                _log.DebugFormat("Sleeping for {0}", sleepInterval);

                // Wait until the next task is scheduled to run, or until we're
                // told to shut down.
                if (AppContext.ShuttingDownEvent.WaitOne(sleepInterval, false))
                {
                    _log.Info("Got ShuttingDownEvent. Exiting.");
                    // Leaving the outer loop lets Run return, so that End's Join can finish.
                    break;
                }

                // Log if we woke up too early.
                if (DateTime.Now < nextRunTime)
                    _log.Error("Woke up too early!");

                // Execute all scheduled tasks that are due now.
                // TaskList can be changed by other threads while we are looping over it
                // (e.g. by the event-handlers!).
                lock (_taskList)
                {
                    foreach (ScheduledTask task in _taskList.ToArray())
                    {
                        // Tasks still marked as running from an earlier pass are skipped rather
                        // than started again.
                        if (task.GetNextRunTime() <= DateTime.Now && !task.RunningNow)
                        {
                            task.Run();
                            // ShuttingDownEvent may have been set while we were executing a task.
                            if (AppContext.IsShuttingDown)
                            {
                                _log.Info("Got ShuttingDownEvent. Exiting.");
                                // This stops only the remaining tasks of this pass. The outer loop
                                // then waits on ShuttingDownEvent again.
                                break;
                            }
                        }
                    }
                }
            }
        }

        public void Begin()
        {
            // A second call while a thread is held starts nothing.
            if (thread == null)
            {
                thread = new Thread(new ThreadStart(Run));
                thread.Name = "Scheduler";
                thread.Start();
            }
        }

        public void End()
        {
            // The event must be set before Join, or Run keeps waiting and Join blocks until the
            // next wake-up.
            AppContext.ShuttingDownEvent.Set();
            if (thread != null)
            {
                thread.Join();
                // Clearing the field lets a later Begin create a new thread.
                thread = null;
            }
        }

        /// <summary>
        /// Returns the time of the next scheduled job.
        /// </summary>
        private DateTime GetNextRunTime()
        {
            // MaxValue stays the result only if no task reports an earlier time.
            DateTime nextRun = DateTime.MaxValue;

            lock (_taskList)
            {

                foreach (ScheduledTask task in _taskList)
                {
                    DateTime taskNextRun = task.GetNextRunTime();
                    if (taskNextRun < nextRun)
                        nextRun = taskNextRun;
                }
            }

            return nextRun;
        }
        #region Taskmanagement Methods

        internal ScheduledTask this[int index]
        {
            get { return _taskList[index]; }
        }
        internal ScheduledTask this[string taskName]
        {
            get
            {
                lock (_taskList)
                {

                    // Returns null when no task has that name, or the first match if names repeat.
                    return _taskList.Find(
                        delegate(ScheduledTask scheduledTask)
                        {
                            return scheduledTask.Name.Equals(taskName);
                        }
                    );
                }

            }
        }

        internal int Count { get { return _taskList.Count; } }
        /// <summary>
        /// Add a task to the list.
        /// </summary>
        /// <param name="task"></param>
        internal void Add(ScheduledTask task)
        {
            lock (_taskList)
            {

                _taskList.Add(task);
            }
        }
        #endregion
    }
}
