/*
 * A set collection built on a Dictionary whose keys are the members and whose values are always
 * null. Membership tests, removal and counting all use the dictionary's key lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
	internal class Set<T> : ICollection<T>
	{
        readonly Dictionary<T, object> _innerHash;

	    public Set()
            : this(32)
	    {
	    }

        public Set(int capacity)
	    {
            _innerHash = new Dictionary<T, object>(capacity);
	    }

        public void Add(T item)
        {
            // The indexer overwrites instead of throwing, so adding an item that is already
            // present leaves a single entry. The Dictionary still rejects a null key.
            _innerHash[item] = null;
        }

        public void Clear()
        {
            _innerHash.Clear();
        }

        public bool Contains(T item)
        {
            return _innerHash.ContainsKey(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _innerHash.Keys.CopyTo(array, arrayIndex);
        }

        public int Count { get { return _innerHash.Count; } }

        public bool IsReadOnly { get { return false; } }

        public bool Remove(T item)
        {
            return _innerHash.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Items are enumerated in the dictionary's key order, which is not sorted.
            return _innerHash.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
	}
}
