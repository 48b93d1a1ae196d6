/*
 * Keeps key/value pairs in a list of dictionary blocks, with block 0 the newest, so entries age
 * out a whole block at a time rather than one by one. Add puts new keys into block 0. Add, Remove,
 * Exist and TryGet all go through CoreExist, which first performs any rotations that are due and
 * then searches the blocks from newest to oldest. Rotation is lazy: no timer runs, so a cache that
 * is never touched never rotates. Mutation happens under the single _sync lock, and because C#
 * locks are reentrant, the nested locks taken by CoreExist and RotateBlocks inside Add, Remove and
 * TryGet do not deadlock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.Netflow.Web.DNS
{
    public class CacheBlock<TKey, TValue>: ICacheBlock<TKey, TValue>
    {
        private static Log _log = new Log();

        /// <summary>
        /// Index 0 receives new keys and higher indexes hold older generations, with at most
        /// Setting.MaxBlocks blocks in the list.
        /// </summary>
        private List<Dictionary<TKey, TValue>> _blocks;        
        private ICacheBlockSetting _settings;
        private object _sync = new object();
        
        public CacheBlock(string name, ICacheBlockSetting setting)
        {
            if (setting == null)
                throw new ArgumentException("setting");
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("name");

            Name = name;

            // The field is assigned before validation because the checks below read it through the
            // Setting property.
            _settings = setting;            
            if (Setting.MaxBlocks < 1)
                throw new ArgumentException("Setting.MaxBlocks");
            if (Setting.MaxSize < 1)
                throw new ArgumentException("Setting.MaxSize");
            if (Setting.RotationInterval < 1)
                throw new ArgumentException("Setting.RotationInterval");
            
            // Rotation intervals are counted from construction time.
            _lastRotate = DateTime.Now;

            _blocks = new List<Dictionary<TKey, TValue>>();
            // The list starts with one block so that Add can always write to _blocks[0].
            _blocks.Add(new Dictionary<TKey, TValue>(Setting.BlockInitialSize));
        }

        #region Events

        public event EventHandler<CacheBlockNewItemEventArgs> OnNewItem;
        private void FireOnNewItem(TKey key, TValue value, bool inserted)
        {
        }        
        
        public event EventHandler<CacheBlockDropBlockEventArgs> OnDropBlock;
        private void FireOnDropBlock(Dictionary<TKey, TValue> block)
        {
        }        
        private void FireOnRemoveItem(TKey ket, TValue value)
        {
        }
        #endregion
        
        
        public string Name {
            get;
            set;
        }                

        public void Add(TKey key, TValue value)
        {
            lock (_sync)
            {
                //Search key in all blocks returns index of block if exist or -1 when not found
                int blockIndex;
                // CoreExist may rotate, or with KeepAliveOnHit move the key into block 0, before
                // returning its index, so the index is taken under the same lock as the write that
                // uses it.
                if ((blockIndex = CoreExist(key)) != -1)
                {
                    // Overwriting an existing key leaves _count unchanged and is allowed even when
                    // the cache is at MaxSize.
                    _blocks[blockIndex][key] = value;
                }
                else
                {
                    FireOnNewItem(key, value, Count < Setting.MaxSize);
                    
                    // MaxSize caps the total across all blocks, not just block 0; once it is
                    // reached, new keys are only logged and dropped until a rotation or Remove
                    // lowers _count.
                    if (Count < Setting.MaxSize)
                    {
                        _blocks[0].Add(key, value);
                        _count++;
                    }
                    else
                    {
                        _log.InfoFormat("Cache {0} is full", Name);
                    }
                }
            }
        }

        public void Remove(TKey key)
        {

            //Search key in all blocks returns index of block if exist or -1 when not found
            lock (_sync)
            {

                int blockIndex;
                if ((blockIndex = CoreExist(key)) != -1)
                {
                    FireOnRemoveItem(key, _blocks[blockIndex][key]);
                    _blocks[blockIndex].Remove(key);
                    _count--;
                }
            }
        }

        /// <summary>
        /// No lock is taken here, but CoreExist takes _sync itself, and the call can still rotate
        /// blocks or move the key into block 0.
        /// </summary>
        public bool Exist(TKey key)
        {

            return CoreExist(key) != -1;
        }

        public bool TryGet(TKey key, out TValue value)
        {
            lock (_sync)
            {
                int blockIndex = 0;
                if ((blockIndex = CoreExist(key)) != -1)
                {
                    value = this._blocks[blockIndex][key];
                    return true;
                }

            }
            value = default(TValue);
            return false;
            
        }

        /// <summary>
        /// Count returns this field without summing the blocks, so every path that adds or drops
        /// entries must adjust it.
        /// </summary>
        private int _count;
        public int Count
        {
            get { return _count; }
        }

        public ICacheBlockSetting Setting
        {
            get { return _settings; }
        }

        private int CoreExist(TKey key)
        {
            lock (_sync)
            {

                //check to rotate blocks
                while (_lastRotate.AddMinutes(Setting.RotationInterval) < DateTime.Now)
                {
                    // The loop catches up on every interval that has passed. With RotationInterval
                    // 10, _lastRotate at 10:00 and the time now 10:35, it rotates three times and
                    // leaves _lastRotate at 10:30, so more than MaxBlocks missed intervals empty
                    // the cache completely.
                    RotateBlocks();
                    _lastRotate = _lastRotate.AddMinutes(Setting.RotationInterval);
                    if (Count == 0)//empty block
                    {
                        // Once the cache is empty, the schedule restarts from now; this also ends
                        // the loop, because now plus the interval is no longer in the past.
                        _lastRotate = DateTime.Now;
                    }
                }

                for (int i = 0; i < _blocks.Count; i++)
                {
                    Dictionary<TKey, TValue> block = _blocks[i];

                    if (block.ContainsKey(key))
                    {
                        // A hit in an older block is moved into block 0 so it lives longer. _count
                        // stays the same because the entry only changes block, and 0 is returned
                        // so callers index its new location.
                        if (i != 0 && Setting.KeepAliveOnHit)
                        {
                            //move item to top block and delete from current
                            _blocks[0].Add(key, block[key]);
                            block.Remove(key);
                            return 0;
                        }

                        return i;
                    }
                }
            }

            return -1;
        }

        private void RotateBlocks()
        {
            lock (_sync)
            {

                _log.InfoFormat("Cache {0} rotation start - Count = {1}", Name, this.Count);
                if (_blocks.Count == Setting.MaxBlocks)
                {
                    FireOnDropBlock(_blocks[Setting.MaxBlocks - 1]);
                }

                // Below the limit a fresh block is prepended and nothing is discarded; with
                // MaxBlocks 3 the list grows [B0] → [new,B0] → [new,B0,B1].
                if (_blocks.Count < Setting.MaxBlocks)
                {
                    //create new block and ad to start
                    Dictionary<TKey, TValue> block = new Dictionary<TKey, TValue>(Setting.BlockInitialSize);
                    _blocks.Insert(0, block);
                }
                else
                {
                    // With a single block there is nothing to shift, so that block is emptied in
                    // place.
                    if (Setting.MaxBlocks == 1)
                    {
                        _count = _count - _blocks[0].Count;
                        _blocks[0].Clear();
                    }
                    else
                    {
                        // At the limit the oldest block is emptied and reused as the new block 0,
                        // so [B0,B1,B2] becomes [B2 cleared, B0, B1]; its entries are subtracted
                        // from _count before the clear.
                        Dictionary<TKey, TValue> dropedBlock = _blocks[Setting.MaxBlocks - 1];
                        _blocks.RemoveAt(Setting.MaxBlocks - 1);

                        //clear dropped block
                        _count = _count - dropedBlock.Count;
                        dropedBlock.Clear();

                        _blocks.Insert(0, dropedBlock);
                    }
                }
                _log.InfoFormat("Cache {0} rotation finished - Count = {1}", Name, this.Count);
            }
        }
        private DateTime _lastRotate;
    }
}
