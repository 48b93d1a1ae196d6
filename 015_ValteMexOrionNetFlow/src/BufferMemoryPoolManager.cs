/*
 * Hands out fixed-size byte segments carved from large byte arrays, grouped into numbered pools,
 * and takes them back for reuse. Checkout asks each pool in ascending ID order for a segment and
 * adds a new pool when all are full. Checkin uses the segment's PoolID to return it to the pool it
 * came from and sometimes runs Compact, which drops pools that have no segments out. SyncObject
 * guards the shared counters and the pool dictionary.
 */
using System;
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    internal class BufferMemoryPoolManager : IBufferMemoryPoolManager
    {
        private static readonly Log _log = new Log();
        /// <summary>
        /// Compact takes no lock itself; when Checkin calls it, it runs under this lock.
        /// </summary>
        private readonly object SyncObject = new object();

        private readonly int _maxSegmentCount;
        private readonly int _segmentSize;
        private readonly SortedDictionary<int, PoolInfo> _pools; 
        private int _nextPoolID;
        /// <summary>
        /// Counts segments checked out across all pools; Checkout raises it and Checkin lowers it,
        /// so it equals the sum of the pools' own counts.
        /// </summary>
        private int _used;
        private DateTime _lastPoolCheck;

        public int SegmentSize
        {
            get { return _segmentSize;}
        }

        public long Free
        {
            get
            {
                long val;
                lock (SyncObject)
                {
                    // Free capacity is every segment slot in every pool minus those checked out,
                    // in bytes; e.g. 2 pools of 4 segments of 1024 bytes with 3 out gives (8 - 3)
                    // * 1024 = 5120.
                    val = (_maxSegmentCount * _pools.Count - _used) * _segmentSize;
                }
                return val;
            }
        }

        public long Used
        {
            get
            {
                long val;
                lock (SyncObject)
                {
                    val = _used * _segmentSize;
                }
                return val;
            }
        }

        public long Total
        {
            get
            {
                long val;
                lock (SyncObject)
                {
                    val = (_pools.Count * _maxSegmentCount) * _segmentSize;
                }
                return val;
            }
        }

        public BufferMemoryPoolManager(int size, int chunksize)
        {
            _maxSegmentCount = size;
            _segmentSize = chunksize;
            _pools = new SortedDictionary<int, PoolInfo>();

            PoolInfo newpool = GetNewPoolInfo();
            _pools.Add(newpool.PoolID, newpool);
            // Set one minute ahead, so the time-based compaction in Checkin first fires about two
            // minutes after construction.
            _lastPoolCheck = DateTime.Now.AddMinutes(1);
        }

        public void Checkin(ArrayFragment<byte> segment)
        {
            lock (SyncObject)
            {
                // Guards against more checkins than checkouts, which would drive the counters
                // negative.
                if (_used == 0)
                    throw new InvalidOperationException("All segments already checked in.");

                // The pool is looked up by the segment's PoolID; a pool with segments still out is
                // never removed by Compact, so a segment from Checkout still finds its pool here.
                _pools[segment.PoolID].CheckIn(segment);
                --_used;

                // Compaction runs when only one segment remains out, or when at least a minute has
                // passed since the last compaction check.
                if (_used == 1 || (DateTime.Now - _lastPoolCheck).TotalMinutes >= 1)
                {
                    Compact();
                    _lastPoolCheck = DateTime.Now;
                }
            }
        }

        public ArrayFragment<byte> Checkout()
        {
            var fragment = new ArrayFragment<byte>();

            lock (SyncObject)
            {
                GetSegment(ref fragment);
                ++_used;
            }

            return fragment;
        }

        private void GetSegment(ref ArrayFragment<byte> segment)
        {
            bool gotSegment = false;
            // SortedDictionary enumerates in ascending PoolID, so lower-numbered pools fill first
            // and higher ones are the likeliest to empty and be removed.
            foreach (var kvp in _pools)
            {
                var pool = kvp.Value;
                gotSegment = pool.GetSegment(ref segment);

                if (gotSegment)
                    break;
            }

            // Every existing pool was full; a fresh pool with a positive segment count always
            // yields a segment.
            if (!gotSegment)
            {
                if (_log.IsDebugEnabled)
                    _log.Debug("Allocating new memory pool.");

                var pool = GetNewPoolInfo();
                pool.GetSegment(ref segment);
                _pools.Add(pool.PoolID, pool);
            }
        }

        public void Compact()
        {
            // Iterates over a copy because removing from _pools while enumerating it would throw.
            var pools = new SortedDictionary<int, PoolInfo>(_pools);
            foreach (var kvp in pools)
            {
                var pool = kvp.Value;

                // Pool 0 is always kept, so Total never falls below one pool; only pools with no
                // segments out are removed.
                if (pool.PoolID != 0 && pool.Free == _maxSegmentCount)
                {
                    if (_log.IsDebugEnabled)
                        _log.Debug("Removing unused memory pool " + pool.PoolID);

                    pool.Clear();
                    _pools.Remove(pool.PoolID);
                }
            }
        }

        private PoolInfo GetNewPoolInfo()
        {
            var pool = new PoolInfo(_maxSegmentCount, _segmentSize, _nextPoolID);
            // IDs only grow and are never reused after a pool is removed, so a new pool cannot
            // share an ID with a dropped one.
            ++_nextPoolID;
            return pool;
        }

        #region Nested type: PoolInfo

        /// <summary>
        /// Owns one byte array of size * chunksize bytes and tracks how many of its segments are
        /// out. New segments are cut sequentially from the array, and returned ones are reused last
        /// in, first out.
        /// </summary>
        private class PoolInfo
        {
            private readonly int _maxSegmentCount;
            private readonly int _chunkSize;
            private readonly int _poolID;
            private readonly byte[] _buffer;
            private readonly Stack<ArrayFragment<byte>> _freeSegments;
            private int _used;
            private int _lastOffset;

            public int Free { get { return _maxSegmentCount - _used; } }

            public int PoolID { get { return _poolID; } }

            public PoolInfo(int size, int chunksize, int poolID)
            {
                _buffer = new byte[size * chunksize];
                _lastOffset = 0;
                _maxSegmentCount = size;
                _chunkSize = chunksize;
                _poolID = poolID;
                _freeSegments = new Stack<ArrayFragment<byte>>();
            }

            public bool GetSegment(ref ArrayFragment<byte> segment)
            {
                if (_used == _maxSegmentCount)
                    return false;

                if (_freeSegments.Count == 0)
                {
                    // With 3 segments of 100 bytes, fresh segments start at offsets 0, 100 and
                    // 200; _used below the maximum keeps the offset inside the array.
                    segment = new ArrayFragment<byte>(_buffer, _lastOffset, _chunkSize, _poolID);
                    _lastOffset += _chunkSize;
                }
                else
                    segment = _freeSegments.Pop();

                ++_used;
                return true;
            }

            public void CheckIn(ArrayFragment<byte> segment)
            {
                // The segment is not checked against this pool or against duplicates; the manager
                // routes it here by PoolID.
                _freeSegments.Push(segment);
                --_used;
            }

            public void Clear()
            {
                // Only the free list is emptied.
                _freeSegments.Clear();
            }
        }

        #endregion
    }
}
