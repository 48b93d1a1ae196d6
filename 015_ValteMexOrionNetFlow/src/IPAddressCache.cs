/*
 * Tracks recently seen IP addresses, as int keys, in a ring of generation dictionaries and queues
 * them for database writes on a background thread. Update looks an address up and promotes a hit
 * to the newest generation, or adds a miss and queues it for insert. A timer rotates the
 * generations and queues the ones that age out for update. A worker thread drains both queues in
 * batches through IFlowCorrelationDAL, taking the update queue first. SyncObject guards the
 * generations and pending buckets, and the _autoflushlistUpdate object guards both queues and
 * their combined count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.PropertyAccessors;
using ValteMex.Netflow.Common;

namespace ValteMex.Orion.NetFlow
{
    class IPAddressCache
    {
        /// <summary>
        /// Guards _cache, _totalItems, _flushCounter and both pending buckets; code holding it may
        /// take the _autoflushlistUpdate lock inside it, while the worker thread takes only the
        /// latter.
        /// </summary>
        private readonly object SyncObject = new object();

        private readonly int _slots;
        /// <summary>
        /// Generations of addresses, with index 0 the newest and the last index the oldest; values
        /// are always null, so each dictionary is used as a set.
        /// </summary>
        private readonly List<Dictionary<int, object>> _cache;
        private readonly Timer _timer;
        private readonly int _initialCapacity;
        private readonly int _maxCapacity;
        private readonly TimeSpan _rotatingInterval;
        /// <summary>
        /// Counts keys across all generations; promotion in Find moves a key between generations,
        /// so it leaves this unchanged.
        /// </summary>
        private int _totalItems;
        private readonly IFlowCorrelationDAL _flowCorrelationDAL;
        /// <summary>
        /// Addresses waiting for UpdateActiveEndpoints; this list object is also the lock for
        /// _autoflushlistUnknown and _flushCurrentCacheSize.
        /// </summary>
        private List<int> _autoflushlistUpdate;
        /// <summary>
        /// Addresses waiting for InsertActiveEndpoints.
        /// </summary>
        private List<int> _autoflushlistUnknown;

		private AutoResetEvent _newDataInFlushQueueEvent;
		private Thread _autoflushworkthread;
		/// <summary>
		/// Pending buckets are dictionaries so repeated addresses collapse to one entry before they
		/// move to a queue.
		/// </summary>
		private Dictionary<int, object> _bucketUpdate;
		private Dictionary<int, object> _bucketUnknown;

		private readonly int _ipCacheAdditionalBucketSize;
		private readonly int _flushCachePerRotationCount;
		private readonly int _flushMaxSize;
		/// <summary>
		/// Combined length of both queues: FlushActiveBucket adds to it, and the worker subtracts
		/// each batch after its write, whether the write succeeded or failed.
		/// </summary>
		private long _flushCurrentCacheSize;
		/// <summary>
		/// Number of full rotations since every generation was last queued for update.
		/// </summary>
		private int _flushCounter;

		public event EventHandler<FlushQueueCrossLimitEventArgs> FlushQueueCrossLimitEventHandler;
		
        private static readonly Log _log = new Log();
        
        public IPAddressCache()
            : this(SlotCount, new FlowCorrelationDAL())
        {
        }

        public IPAddressCache(int slots, IFlowCorrelationDAL flowCorrelationDAL)
        {
            if (flowCorrelationDAL == null)
            {
                throw new ArgumentNullException("flowCorrelationDAL");
            }

            _initialCapacity = InitialCapacity;
            _slots = slots;
            // The four-argument TimeSpan constructor is days, hours, minutes, seconds, so the
            // setting is in minutes; the default of 4 gives a timer period of 240000 ms.
            _rotatingInterval = new TimeSpan(0, 0, RotatingInterval, 0);
            _flowCorrelationDAL = flowCorrelationDAL;
			_ipCacheAdditionalBucketSize = IPCacheAdditionalBucketSize;
			_flushCachePerRotationCount = IPCacheFlushPerRotationCount;
			_flushMaxSize = IPCacheFlushMaxCapacity;
			// A disabled cache gets zero capacity, so nothing can ever count as room left.
			_maxCapacity = _slots == 0 ? 0 : IPCacheMaxCapacity;



			_bucketUpdate = new Dictionary<int, object>(_ipCacheAdditionalBucketSize);
			_bucketUnknown = new Dictionary<int, object>(_ipCacheAdditionalBucketSize);
            
			// The queues, the worker thread and the timer exist only when slots is positive.
			if (_slots > 0)
            {
                _cache = new List<Dictionary<int, object>>(slots);
                _cache.Add(new Dictionary<int, object>(_initialCapacity));
                _autoflushlistUpdate = new List<int>(_initialCapacity);
                _autoflushlistUnknown = new List<int>(_initialCapacity);
	            _newDataInFlushQueueEvent = new AutoResetEvent(false);
	            _autoflushworkthread = new Thread(WorkThread_FlushActiveIP);
                _autoflushworkthread.Name = "IPAddressCache - AutoFlushWorkThread";
                _autoflushworkthread.Start();
                
                // A due time of 0 runs the first rotation at once; with 4 slots, _cache grows from
                // 1 to 2 generations at start, to 3 after one interval, to 4 after two, and the
                // first rotation that drops a generation comes after three.
                _timer = new Timer(ClearCache, null, 0, (int)_rotatingInterval.TotalMilliseconds);

                _log.Info("IP address cache slot size: " + _slots);
                _log.InfoFormat("IP address cache rotating interval: {0} mins", _rotatingInterval.TotalMinutes);
            }
            else
            {
                _log.Info("IP address cache disabled.");
                // no cache
            }
        }

        public int Count
        {
            get
            {
				lock (SyncObject)
				{
					return _totalItems;
				}
            }
		}

		public long FlushQueueCount
		{
			get
			{
				// Read under the queue lock because a long read is not guaranteed to be atomic on
				// 32-bit runtimes.
				lock(_autoflushlistUpdate)
				{
					return _flushCurrentCacheSize;
				}
			}
		}

		public bool FlushQueueOverLimit
		{
			// Strictly greater, so a queue exactly at _flushMaxSize is not over the limit.
			get { return FlushQueueCount > _flushMaxSize; }
		}

		public void FireFlushQueueCrossLimit(bool overLimit)
		{
			if (FlushQueueCrossLimitEventHandler != null)
			{
				FlushQueueCrossLimitEventHandler(this, new FlushQueueCrossLimitEventArgs(overLimit));
			}
		}

		private void UnknownItem(int ip)
		{
			// Indexer assignment keeps a repeated address from throwing and counts it once; with
			// the default size of 5000, the 5000th distinct address moves the bucket to the insert
			// queue.
			_bucketUnknown[ip] = null;
			if (_bucketUnknown.Count >= _ipCacheAdditionalBucketSize)
			{
				ForceFlushInsertBucket();
			}
		}

		private void UpdateItem(int ip)
		{
			// Same rule as UnknownItem, but the bucket goes to the update queue.
			_bucketUpdate[ip] = null;
			if (_bucketUpdate.Count >= _ipCacheAdditionalBucketSize)
			{
				ForceFlushUpdateBucket();
			}
		}

		/// <summary>
		/// Converts the long form to the int key that every other member uses.
		/// </summary>
		public bool Update(long ip)
        {
            return Update(CommonPacketHelper.IPAddressLongToInt(ip));
        }

        /// <summary>
        /// Search IP in cache, if not found, adding the IP into cache.
        /// </summary>
        /// <param name="ip"></param>
        /// <returns>True if IP not found in the cache.</returns>
        public bool Update(int ip)
        {
	        lock (SyncObject)
	        {
		        var pendingInsert = Find(ip);
				// With zero slots, Find returns false and this branch is skipped, so every call
				// returns true and nothing is queued.
				if (!pendingInsert && _slots > 0)
				{
					// is the cache full of not
					if (_totalItems < _maxCapacity)
					{
						// there is a room left

						_cache[0].Add(ip, null);
						_totalItems++;
					}
					else
					{
						// cache full

						// try to clear the last bucket if it's not empty
						if (_slots > 2 && _cache[_cache.Count - 1].Count > 0)
						{
							// Rotates from inside this lock, which is reentrant; this happens only
							// with more than two slots and a non-empty oldest generation, and
							// ClearCache itself returns early while the flush queue is over its
							// limit.
							ClearCache(null);
							_log.Info("IPAddress cache is full. Last bucket was flushed.");
						}
						// On this path the address is not stored in _cache; it goes to the update
						// bucket here and, like every new address, to the insert bucket below, so
						// a later Update reports it as new again.
						UpdateItem(ip);
					}
					UnknownItem(ip);
				}
				SWPerfMonCounters.SetCounterValue("IP Address Cache Size", Count);
		        // pendingInsert means found, so the result is true for an address that was not
		        // cached.
		        return !pendingInsert;
	        }
        }

		public void ForceFlushInsertBucket()
		{
			lock (SyncObject)
			{
				if (_bucketUnknown.Count > 0)
				{
					FlushActiveBucket(_bucketUnknown, false);
					_bucketUnknown.Clear();
				}
			}
		}

		public void ForceFlushUpdateBucket()
		{
			lock (SyncObject)
			{
				if (_bucketUpdate.Count > 0)
				{
					FlushActiveBucket(_bucketUpdate, true);
					_bucketUpdate.Clear();
				}
			}
		}

        /// <summary>
        /// Returns whether ip is cached and moves a hit from an older generation into generation 0,
        /// so active addresses survive rotation; for example, with ip only in _cache[2], Remove
        /// succeeds at i=2, the loop stops and ip is re-added to _cache[0].
        /// </summary>
        private bool Find(int ip)
        {
            if (_slots == 0)
            {
                return false;
            }

            if (_cache[0].ContainsKey(ip))
            {
                return true;
            }

            bool found = false; 
            // Bounded by _cache.Count as well, because while the cache is growing fewer than
            // _slots generations exist.
            for (int i = 1; i < _slots && i < _cache.Count; i++)
            {
                found = _cache[i].Remove(ip);
                if (found)
                {
                    break;
                }
            }
            if (found)
            {
                _cache[0][ip] = null;
            }

            return found;
        }


        /// <summary>
        /// Runs as the timer callback and also from Update when the cache is full.
        /// </summary>
        private void ClearCache(object state)
        {
			// While the queue is over its limit, the whole rotation is skipped, so nothing ages
			// out and no new batches are queued until the worker drains below the limit.
			if (FlushQueueCount > _flushMaxSize)
				return;

            lock (SyncObject)
            {
	            // Flushing happens only once every generation exists.
	            if (_slots == _cache.Count)
	            {
		            // With the default of 12, the first twelve full rotations queue only the
		            // oldest generation and move the counter from 0 to 12; the thirteenth queues
		            // every generation for update and resets the counter.
		            if (_flushCounter == _flushCachePerRotationCount)
		            {
			            for (int i = 0; i < _cache.Count; i++)
			            {
				            FlushActiveBucket(_cache[i], true);
			            }
			            _flushCounter = 0;
		            }
		            else
		            {
			            // The oldest generation is queued for update just before it is dropped
			            // below.
			            FlushActiveBucket(_cache[_slots - 1], true);
			            _flushCounter++;
		            }
	            }
				// While the cache is still growing, a new empty generation goes in front and the
				// older ones shift back without dropping anything.
				if (_cache.Count < _slots)
                {
                    var queue = new Dictionary<int, object>(_initialCapacity);
                    _cache.Insert(0, queue);

                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("intotal {0} ips in cache", _totalItems);
                    }
                }
                else if (_slots == 1)
                {
					if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("Clearing out {0} ips.", _cache[0].Count);
                    }

                    _cache[0].Clear();
                    _totalItems = 0;
                }
                else
                {
                    // The oldest dictionary is removed, its count is subtracted, and then it is
                    // cleared and reused as the new generation 0 instead of allocating a new one.
                    int slot = _slots - 1;
                    
                    var old = _cache[slot];
                    _cache.RemoveAt(slot);
                    _totalItems -= old.Count;

                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("Clearing out {0} ips.", old.Count);
                        _log.DebugFormat("Total {0} ips in cache", _totalItems);
                    }

                    old.Clear();
                    _cache.Insert(0, old);
                }

                // Pending buckets are flushed on every rotation, so addresses below the bucket
                // size still reach a queue within one interval.
                ForceFlushUpdateBucket();
				ForceFlushInsertBucket();

	            SWPerfMonCounters.SetCounterValue("IP Address Cache Size", Count);
            }
        }

		/// <summary>
		/// Copies keys into a queue without clearing the source; callers clear the buckets, and
		/// rotation clears the generations; an empty source returns before signalling the worker.
		/// </summary>
		private void FlushActiveBucket(Dictionary<int, object> list, bool update)
		{
			var count = list.Count;

			if (count == 0)
				return;

			lock (_autoflushlistUpdate)
			{

				if (update)
				{
					SWPerfMonCounters.IncrementCounter("IP Address Cache Size To Update", count);
					foreach (var ipAddress in list)
					{
						_autoflushlistUpdate.Add(ipAddress.Key);
					}
				}
				else
				{
					SWPerfMonCounters.IncrementCounter("IP Address Cache Size To Insert", count);

					foreach (var ipAddress in list)
					{
						_autoflushlistUnknown.Add(ipAddress.Key);
					}
				}
				_flushCurrentCacheSize += count;
				// Fires with true for every batch added while over the limit, not only for the
				// batch that crosses it.
				if (FlushQueueOverLimit)
				{
					FireFlushQueueCrossLimit(true);
				}
			}

			// AutoResetEvent merges several Sets into one wake-up, which is enough because the
			// worker drains until the queue count is zero.
			_newDataInFlushQueueEvent.Set();
		}

        private void WorkThread_FlushActiveIP(object state)
        {
			// WaitAny returns the lowest signalled index, so the shutdown event at index 0 wins
			// when both are set, and any result other than 1 ends the loop.
			WaitHandle[] handles = new WaitHandle[] { AppContext.ShuttingDownEvent, _newDataInFlushQueueEvent };

            int transaction = Settings.DatabaseDefaultTransactionPortion;
			// A transaction portion of 0 falls back to FlushBucketSize, which defaults to 50000
			// rows per batch.
			int commitSize = transaction == 0 ? FlushBucketSize : transaction;

            // Converts each int key back to its long form for the reader's column.
            var ipSortAccessor = new SingleTypeAccessor<int>("IPAddressSort", ip => CommonPacketHelper.IPAddressIntToLong(ip));
            while (WaitHandle.WaitAny(handles) == 1)
            {
                // One buffer per wake-up, reused for every batch; only the first listCnt entries
                // are passed on.
                var dataToSort = new int[commitSize];
                
                int listInsertCnt = 0;
                int listInsertCntNE = 0;

                do
                {
					// getting data for insert and update - after select complete, in/up is checked for this bunch
					int listCnt = 0;

					bool update = true;
					// The update queue is drained before the insert queue: 120000 update entries
					// with a commit size of 50000 give batches of 50000, 50000 and 20000 before
					// any insert; when both queues are empty, continue jumps to the while test.
					lock (_autoflushlistUpdate)
					{
						if (_autoflushlistUpdate.Count > 0)
						{
							listCnt = Math.Min(commitSize, _autoflushlistUpdate.Count);
							// Copying and then removing from the front, under the lock, keeps keys
							// that are appended at the same time from being lost.
							_autoflushlistUpdate.CopyTo(0, dataToSort, 0, listCnt);
							_autoflushlistUpdate.RemoveRange(0, listCnt);
						}
						else if (_autoflushlistUnknown.Count > 0)
						{
							listCnt = Math.Min(commitSize, _autoflushlistUnknown.Count);
							_autoflushlistUnknown.CopyTo(0, dataToSort, 0, listCnt);
							_autoflushlistUnknown.RemoveRange(0, listCnt);
							update = false;
						}
						else
							continue; // there should not be both lists empty after event - there had to be anything to write
					}

					// The DAL call repeats for each portion the reader advances to through
					// NextPortion, and transaction is passed as the portion size.
					using (var source = new EnumerableDataReader<int>(ipSortAccessor, new ArraySegment<int>(dataToSort, 0, listCnt), transaction))
                    {
                        try
                        {
                            do
                            {
                                if (update)
                                {
                                    _flowCorrelationDAL.UpdateActiveEndpoints(source);
                                }
                                else
                                {
                                    _flowCorrelationDAL.InsertActiveEndpoints(source, Settings.NameResolvingEnabled);
                                }
                            }
                            while (source.NextPortion());

                            if (update)
                                listInsertCnt += listCnt;
                            else
                                listInsertCntNE += listCnt;
                        }
                        catch (Exception ex)
                        {
                            // A failed batch is logged and not requeued, yet its count is still
                            // subtracted below.
                            _log.ErrorFormat("Error in FlushActiveIP (row cnt={0}: ", ex, listCnt);
                        }
                    }

					lock (_autoflushlistUpdate)
					{
						SWPerfMonCounters.DecrementCounter(update ? "IP Address Cache Size To Update" : "IP Address Cache Size To Insert", listCnt);

						// Fires false only when this subtraction brings the queue from over the
						// limit to at or below it.
						var wasOverLimit = FlushQueueOverLimit;
						_flushCurrentCacheSize -= listCnt;
						if (wasOverLimit && !FlushQueueOverLimit)
						{
							FireFlushQueueCrossLimit(false);
						}
					}

					// Running totals are logged at Info level every 300000 rows and then reset;
					// the remainder is logged at Debug level after the drain.
					if (listInsertCntNE > 300000)
					{
						_log.InfoFormat("Inserted {0} active ip addresses to NetflowEndpoints", listInsertCntNE);
						listInsertCntNE = 0;
					}

					if (listInsertCnt > 300000)
					{
						_log.InfoFormat("Refreshed {0} active ip addresses in NetflowEndpoints", listInsertCnt);
						listInsertCnt = 0;
					}

                    // process everything first, then exit loop when AppContext closes
                } while (FlushQueueCount != 0);

				if (listInsertCntNE != 0)
					_log.DebugFormat("Inserted {0} active ip addresses to NetflowEndpoints", listInsertCntNE); // notice is not needed.

				if (listInsertCnt != 0)
					_log.DebugFormat("Refreshed {0} active ip addresses in NetflowEndpoints", listInsertCnt); // notice is not needed.
			}
        }

		/// <summary>
		/// Each getter reads the ipAddressCache settings section with the default shown on every
		/// call; the constructor reads them once, so it keeps those values for the life of the
		/// object.
		/// </summary>
		private static int InitialCapacity
		{
			get
			{
				return Settings.GetInt("ipAddressCache", "initCapacity", 60000);
			}
		}

		private static int FlushBucketSize
		{
			get
			{
				return Settings.GetInt("ipAddressCache", "flushBucketSize", 50000);
			}
		}

		private static int SlotCount
		{
			get
			{
				return Settings.GetInt("ipAddressCache", "slots", 4);
			}
		}

		private static int RotatingInterval
		{
			get
			{
				return Settings.GetInt("ipAddressCache", "rotatingInterval", 4);
			}
		}

		private static int IPCacheAdditionalBucketSize
		{
			get
			{
				return Settings.GetInt("ipAddressCache", "ipCacheAdditionalBucketSize", 5000);
			}
		}

		private static int IPCacheFlushPerRotationCount
		{
			get
			{
				return Settings.GetInt("ipAddressCache", "ipCacheFlushPerRotationCount", 12);
			}
		}

		/// <summary>
		/// Caps the keys across all generations; once it is reached, new addresses skip the cache
		/// and go to both buckets.
		/// </summary>
		private static int IPCacheMaxCapacity
		{
			get
			{
				return Settings.GetInt("ipAddressCache", "maxCapacity", 2000000);
			}
		}

		/// <summary>
		/// Queue length above which rotation pauses and the cross-limit event fires.
		/// </summary>
		private static int IPCacheFlushMaxCapacity
		{
			get
			{
				return Settings.GetInt("ipAddressCache", "maxFlushCapacity", 2000000);
			}
		}
    }
}
