/*
 * Wraps a Queue<T> behind one lock object, so producer threads can add items while consumer
 * threads block until an item arrives. Enqueue wakes one waiting consumer and Clear wakes every
 * waiter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace ValteMex.Orion.NetFlow
{
 	public class BlockingQueue<T> : ICollection
 	{
 		private readonly object _syncRoot = new object();
 		private readonly Queue<T> _innerQueue;
 
 		public BlockingQueue(IEnumerable<T> collection)
 		{
 			_innerQueue = new Queue<T>(collection);
 		}
 
 		public BlockingQueue(int capacity)
 		{
 			_innerQueue = new Queue<T>(capacity);
 		}
 
 		public BlockingQueue()
 		{
 			_innerQueue = new Queue<T>();
 		}
 
 		public void Clear()
 		{
 			lock (_syncRoot)
 			{
 				_innerQueue.Clear();
 				Monitor.PulseAll(_syncRoot);
 			}
 		}
 		public int Count
 		{
 			get
 			{
 				lock (SyncRoot)
 				{
 					return _innerQueue.Count;
 				}
 
 			}
 		}
 
 		public T Dequeue()
 		{
 			lock (_syncRoot)
 			{
 				if (_innerQueue.Count == 0)
 				{
 					// Waits only once: a wake from Clear leaves the queue empty, so the check
 					// below returns default(T) instead of waiting again.
 					Monitor.Wait(_syncRoot);
 				}
 				if (_innerQueue.Count > 0)
 				{
 					return _innerQueue.Dequeue();
 				}
 				return default(T);
 			}
 		}
 
 		public int Enqueue(T obj)
 		{
 			lock (_syncRoot)
 			{
 				_innerQueue.Enqueue(obj);
 				// Wakes one blocked Dequeue per added item; the count is read under the lock, e.g.
 				// 3 after adding to a queue of 2.
 				Monitor.Pulse(_syncRoot);
 				return _innerQueue.Count;
 			}
 		}
 
 		public IEnumerator<T> GetEnumerator()
 		{
 			return _innerQueue.GetEnumerator();
 		}
 
 		IEnumerator IEnumerable.GetEnumerator()
 		{
 			return GetEnumerator();
 		}

 		public void CopyTo(Array array, int arrayIndex)
 		{
 			lock (_syncRoot)
 			{
 				((ICollection)_innerQueue).CopyTo(array, arrayIndex);
 			}
 		}
 
 		public object SyncRoot
 		{
 			get { return _syncRoot; }
 		}
 
 		public bool IsSynchronized
 		{
 			get { return true; }
 		}
 	}
}
