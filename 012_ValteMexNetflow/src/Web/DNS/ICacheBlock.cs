/*
 * Declares a keyed cache block contract with add, remove, lookup and count operations, a settings
 * object, and events for new items and dropped blocks.
 */
using System;

namespace ValteMex.Netflow.Web.DNS
{
    public interface ICacheBlock<TKey, TValue>
    {
        string Name { get; }

        void Add(TKey key, TValue value);

        void Remove(TKey key);

        bool Exist(TKey key);

		bool TryGet(TKey key, out TValue value);

        int Count { get; }

        ICacheBlockSetting Setting { get; }

        event EventHandler<CacheBlockNewItemEventArgs> OnNewItem;

        event EventHandler<CacheBlockDropBlockEventArgs> OnDropBlock;
    }
}
