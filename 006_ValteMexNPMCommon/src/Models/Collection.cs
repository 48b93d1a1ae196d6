/*
 * Stores items in a dictionary under the ID each item reports through IGetIdentifier; that
 * dictionary is the only member serialized. Adding an ID already present throws. FindByID returns
 * the type's default, null for classes, when the ID is missing. Enumeration and ToArray follow the
 * dictionary's order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ValteMex.NPM.Common.Models
{
    /// <summary>
    /// Serializable collection of items keyed by their identifier.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CollectionOf{1}", Namespace = "http://schemas.valtemex.com/2008/NPM")]
    public class Collection<K, V> : IEnumerable<V> where V : IGetIdentifier<K>
    {
        [DataMember(Name = "Values", Order = 1)]
        protected Dictionary<K, V> _values = new Dictionary<K, V>();

        public int Count
        {
            get { return _values.Count; }
        }

        public void Add(V item)
        {
            _values.Add(item.ID, item);
        }

        public V FindByID(K id)
        {
            V item;
            _values.TryGetValue(id, out item);
            return item;
        }

        public V[] ToArray()
        {
            return _values.Values.ToArray();
        }

        public IEnumerator<V> GetEnumerator()
        {
            return _values.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
