// Stand-in for Amib.Threading (SmartThreadPool): the pool runs the work items of its groups on the threads of the
// framework's thread pool and refuses new ones after Shutdown.
using System;
using System.Threading;

namespace Amib.Threading
{
    public class SmartThreadPool
    {
        private int _inUse;
        private volatile bool _shutdown;

        public SmartThreadPool()
        {
            MinThreads = 0;
            MaxThreads = 25;
        }

        public int MinThreads { get; set; }
        public int MaxThreads { get; set; }
        public int ActiveThreads { get { return _inUse; } }
        public int InUseThreads { get { return _inUse; } }

        public IWorkItemsGroup CreateWorkItemsGroup(int concurrency)
        {
            return CreateWorkItemsGroup(concurrency, new WIGStartInfo());
        }

        public IWorkItemsGroup CreateWorkItemsGroup(int concurrency, WIGStartInfo wigStartInfo)
        {
            return new WorkItemsGroup(this, concurrency, wigStartInfo);
        }

        internal void Run(Action action)
        {
            if (_shutdown)
            {
                throw new InvalidOperationException("The thread pool has been shut down.");
            }
            Interlocked.Increment(ref _inUse);
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    action();
                }
                finally
                {
                    Interlocked.Decrement(ref _inUse);
                }
            });
        }

        public void Shutdown()
        {
            Shutdown(false, 0);
        }

        public void Shutdown(bool forceAbort, TimeSpan timeout)
        {
            Shutdown(forceAbort, (int)timeout.TotalMilliseconds);
        }

        /// <summary>Refuses new work items and waits up to the timeout for the running ones.</summary>
        public void Shutdown(bool forceAbort, int millisecondsTimeout)
        {
            _shutdown = true;
            DateTime end = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
            while (_inUse > 0 && DateTime.UtcNow < end)
            {
                Thread.Sleep(10);
            }
        }
    }
}
