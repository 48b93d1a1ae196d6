/*
 * Collects items into a batch and hands the whole batch to Flush subscribers once it reaches a
 * size limit or once a one-shot timer expires. The timer starts when a new batch is created. Add
 * and AddRange insert under syncRoot and detach a full batch inside the lock. They raise Flush
 * after releasing it, so other threads can keep adding to a fresh batch while handlers run.
 * Subclasses define how a batch is counted and filled, and AutoFlushingList uses a List. After
 * each add or flush, an optional performance counter is given the current count, at most about
 * once per second.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{

    /// <summary>
    /// TContainer is the batch object, TObj a single item, and TAddReturnValue whatever InsertItem
    /// reports, which Add hands back to its caller.
    /// </summary>
    internal abstract class AutoFlushingContainer<TContainer, TObj, TAddReturnValue> where TContainer : class
    {
        public event FlushDelegate Flush;

        protected static readonly Log log = new Log();
        protected delegate TContainer ConstructContainerDelegate();
        protected delegate int CountItemsInContainerDelegate(TContainer container);
        public delegate void FlushDelegate(TContainer flushedItems);

        protected ConstructContainerDelegate _ConstructorMethod;
        /// <summary>
        /// Null between flushes; the next Add or AddRange creates a fresh batch through
        /// EnsureContainerExists.
        /// </summary>
        private volatile TContainer _container;
        private readonly int _maxItemsInContainer;
        private readonly object syncRoot = new object();
        private readonly System.Timers.Timer _timer = new System.Timers.Timer();
        /// <summary>
        /// MinValue makes the first UpdateCounter call pass the one-second check.
        /// </summary>
        private DateTime lastCounterUpdate = DateTime.MinValue;
        public string CounterName { get; private set; }
        protected abstract int ItemCount(TContainer container);
        protected abstract TAddReturnValue InsertItem(TObj item, TContainer container);
        protected abstract void InsertItems(IEnumerable<TObj> items, TContainer container);
        /// <param name="maxTimeToFlush">The maximum amount of time to wait since the last flush before flushing</param>
        /// <param name="maxItemsInContainer">The maximum number of items to wait for before flushing</param>
        /// <param name="counterName">The name of the counter object to update with the size of the queue. If omitted, the counter will not be updated</param>
        protected AutoFlushingContainer(TimeSpan maxTimeToFlush, int maxItemsInContainer, 
            ConstructContainerDelegate constructorMethod, string counterName)
        {
            if (maxItemsInContainer <= 0) throw new ArgumentOutOfRangeException("maxItemsInContainer", "Must be greater than 0.");

            log.DebugFormat("AutoFlushingContainer<{0}> constructed with maxTime = {1} seconds.  maxItems = {2}",
                typeof(TObj).ToString(), maxTimeToFlush.TotalSeconds, maxItemsInContainer);

            _timer.Interval = maxTimeToFlush.TotalMilliseconds;
            // The timer fires once per batch; EnsureContainerExists restarts it for the next one.
            // For example, a 30-second maxTimeToFlush gives an interval of 30000 ms.
            _timer.AutoReset = false;
            _timer.Elapsed += Timer_Elapsed;
            _maxItemsInContainer = maxItemsInContainer;
            _ConstructorMethod = constructorMethod;
            CounterName = counterName;
        }

        public int Count
        {
            get
            {
                lock (syncRoot)
                {
                    // Before the first add and right after a flush there is no batch, so the count
                    // is 0.
                    if (_container == null) return 0;
                    return ItemCount(_container);
                }
            }
        }

        public TAddReturnValue Add(TObj item)
        {
            TContainer flushedItems = null;
            TAddReturnValue insertItemResult;

            lock (syncRoot)
            {
                EnsureContainerExists();
                insertItemResult = InsertItem(item, _container);
                // With a limit of 100, the 100th Add detaches the batch and leaves _container null
                // for the next caller.
                if (ItemCount(_container) >= _maxItemsInContainer)
                {
                    // Stopping the timer keeps it from flushing the following batch early; the
                    // next EnsureContainerExists starts a full interval again.
                    _timer.Stop();
                    flushedItems = _container;
                    _container = null;
                }
            }

            // The detached batch is cleared whether or not anyone subscribes, so without a handler
            // its items are dropped.
            if (Flush != null && flushedItems != null)
                Flush(flushedItems);

            UpdateCounter();

            return insertItemResult;
        }

        public void AddRange(IEnumerable<TObj> items)
        {
            TContainer flushedItems = null;

            lock (syncRoot)
            {
                EnsureContainerExists();
                InsertItems(items, _container);
                // One AddRange can push the count past the limit, and the whole batch is flushed
                // together, so a flushed batch may hold more than MaxItemsInContainer items.
                if (ItemCount(_container) >= _maxItemsInContainer)
                {
                    _timer.Stop();
                    flushedItems = _container;
                    _container = null;
                }
            }

            if (Flush != null && flushedItems != null)
                Flush(flushedItems);

            UpdateCounter();
        }

        public TimeSpan MaxTimeToFlush
        {
            get { return TimeSpan.FromMilliseconds(_timer.Interval); }
        }

        public int MaxItemsInContainer
        {
            get { return _maxItemsInContainer; }
        }

        public void ForceFlush()
        {
            TContainer containerToFlush;
            lock (syncRoot)
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("AutoFlushingContainer.ForceFlush() called. The container contains {0} items.", Count);
                }
                // With no subscriber or an empty batch, the batch stays in place rather than being
                // discarded.
                if (_container == null || Flush == null || Count <= 0) return;

                containerToFlush = _container;
                _container = null;
            }
            Flush(containerToFlush);
            UpdateCounter();
        }

        private void UpdateCounter()
        {
            // Calls within one second of the last recorded write do nothing.
            if(lastCounterUpdate.AddSeconds(1) < DateTime.Now)
            { 
                lastCounterUpdate = DateTime.Now;
                // The timestamp moves forward even when no counter name is set, so the throttle
                // still applies.
                if (String.IsNullOrEmpty(CounterName)) return;
                SWPerfMonCounters.SetCounterValue(CounterName, (long)Count);
            }
        }

        private void EnsureContainerExists()
        {
            if (_container != null) return;

            _container = _ConstructorMethod();
            // Because the timer starts with each new batch, maxTimeToFlush is measured from that
            // batch's first insertion.
            _timer.Start();
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // This runs on a timer thread, so it contends for syncRoot with concurrent adds.
            ForceFlush();
        }
    }

    internal class AutoFlushingList<TObj> : AutoFlushingContainer<List<TObj>, TObj, bool>
    {

        public AutoFlushingList(TimeSpan maxTimeToFlush, int maxItemsInContainer, string counterName)
            : base(maxTimeToFlush, maxItemsInContainer, CreateList, counterName)
        { }

        private static List<TObj> CreateList()
        {
            return new List<TObj>();
        }

        protected override int ItemCount(List<TObj> container)
        {
            return container.Count;
        }

        protected override bool InsertItem(TObj item, List<TObj> container)
        {
            container.Add(item);
            return true;
        }

        protected override void InsertItems(IEnumerable<TObj> items, List<TObj> container)
        {
           container.AddRange(items); 
        }
    }
}
