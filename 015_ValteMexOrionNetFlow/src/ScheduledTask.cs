using System;
using System.Threading;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A routine the Scheduler runs every dueTimeInterval, first one interval after it is made. With
    /// runAfterUpdate the next run counts from the end of the last one; with runAsync the routine runs
    /// on a pool thread, and RunningNow keeps the scheduler from starting it twice.
    /// </summary>
    public class ScheduledTask
    {
        private static readonly Log _log = new Log();

        private readonly Action<object> _action;
        private readonly object _state;
        private readonly TimeSpan _dueTimeInterval;
        private readonly bool _runAfterUpdate;
        private readonly bool _runAsync;
        private DateTime _nextRunTime;
        private volatile bool _runningNow;

        public ScheduledTask(string name, Action<object> action, object state, TimeSpan dueTimeInterval, bool runAfterUpdate = false, bool runAsync = false)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            Name = name;
            _action = action;
            _state = state;
            _dueTimeInterval = dueTimeInterval;
            _runAfterUpdate = runAfterUpdate;
            _runAsync = runAsync;
            _nextRunTime = DateTime.Now + dueTimeInterval;
        }

        public string Name { get; private set; }

        public bool RunningNow
        {
            get { return _runningNow; }
        }

        public DateTime GetNextRunTime()
        {
            return _nextRunTime;
        }

        public void Run()
        {
            _runningNow = true;
            if (!_runAfterUpdate)
                _nextRunTime = DateTime.Now + _dueTimeInterval;
            if (_runAsync)
                ThreadPool.QueueUserWorkItem(delegate { Execute(); });
            else
                Execute();
        }

        private void Execute()
        {
            try
            {
                _action(_state);
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Scheduled task {0} failed.", Name), ex);
            }
            finally
            {
                if (_runAfterUpdate)
                    _nextRunTime = DateTime.Now + _dueTimeInterval;
                _runningNow = false;
            }
        }
    }
}
