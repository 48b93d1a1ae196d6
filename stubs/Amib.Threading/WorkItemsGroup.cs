// Stand-in for Amib.Threading (SmartThreadPool): runs its work items in order on the pool, at most
// `concurrency` at a time.
using System;
using System.Collections.Generic;
using Amib.Threading.Internal;

namespace Amib.Threading
{
    public class WorkItemsGroup : IWorkItemsGroup
    {
        private readonly SmartThreadPool _pool;
        private readonly int _concurrency;
        private readonly WIGStartInfo _startInfo;
        private readonly Queue<WorkItem> _queue = new Queue<WorkItem>();
        private int _running;

        public WorkItemsGroup(SmartThreadPool pool, int concurrency, WIGStartInfo startInfo)
        {
            _pool = pool;
            _concurrency = Math.Max(1, concurrency);
            _startInfo = startInfo ?? new WIGStartInfo();
        }

        public IWorkItemResult QueueWorkItem<T>(Action<T> action, T arg)
        {
            return Queue(delegate { action(arg); return null; }, new object[] { arg });
        }

        public IWorkItemResult QueueWorkItem<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            return Queue(delegate { action(arg1, arg2); return null; }, new object[] { arg1, arg2 });
        }

        private IWorkItemResult Queue(WorkItemCallback callback, object[] args)
        {
            WorkItem item = WorkItemFactory.CreateWorkItem(this, _startInfo, callback, _startInfo.FillStateWithArgs ? args : null);
            lock (_queue)
            {
                _queue.Enqueue(item);
            }
            StartNext();
            return item;
        }

        private void StartNext()
        {
            WorkItem item;
            lock (_queue)
            {
                if (_running >= _concurrency || _queue.Count == 0)
                {
                    return;
                }
                item = _queue.Dequeue();
                _running++;
            }
            _pool.Run(delegate
            {
                try
                {
                    item.Execute();
                }
                finally
                {
                    lock (_queue)
                    {
                        _running--;
                    }
                    StartNext();
                }
            });
        }
    }
}
