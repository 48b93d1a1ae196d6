using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A window of Count elements of a shared array, starting at Offset; PoolID names the memory
    /// pool the array belongs to, so the segment can be checked back in.
    /// </summary>
    internal struct ArrayFragment<T>
    {
        public readonly T[] Array;
        public readonly int Offset;
        public readonly int Count;
        public readonly int PoolID;

        public ArrayFragment(T[] array, int offset, int count, int poolId)
        {
            if (array == null)
                throw new ArgumentNullException("array");
            if (offset < 0 || count < 0 || offset + count > array.Length)
                throw new ArgumentOutOfRangeException("count");
            Array = array;
            Offset = offset;
            Count = count;
            PoolID = poolId;
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new IndexOutOfRangeException();
                return Array[Offset + index];
            }
        }

        public byte GetByte(int index)
        {
            if (index < 0 || index >= Count)
                throw new IndexOutOfRangeException();
            return Buffer.GetByte(Array, Offset + index);
        }
    }
}
