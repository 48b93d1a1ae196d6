/*
 * Event data that carries a queue size, fixed at construction and read-only.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
	class QueueSizeChangeEventArgs : EventArgs
	{
		private long queueSize;

		public QueueSizeChangeEventArgs(long queueSize)
		{
			this.queueSize = queueSize;
		}

        public long QueueSize
		{
			get { return queueSize; }
		}
	}
}
