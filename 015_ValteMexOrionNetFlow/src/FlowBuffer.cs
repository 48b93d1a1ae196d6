/*
 * Gives a bounds-checked window into a shared byte fragment. Each constructor checks that the
 * window fits. A nested view adds its offset to the parent's and keeps the same fragment. The
 * indexer turns a view index into _offset + index on the fragment. GetInt and GetUInt16 build
 * big-endian values through the indexer, so every byte they touch is checked.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A read-only view of Length bytes of a received datagram, over an ArrayFragment or over
    /// another FlowBuffer; multi-byte values are read big-endian (network order).
    /// </summary>
    internal class FlowBuffer
    {
        private readonly ArrayFragment<byte> _fragment;
        private readonly int _offset;
        private readonly int _length;

        public FlowBuffer(ArrayFragment<byte> fragment, int offset, int length)
        {
            // Example: offset 4 and length 8 on a 10-byte fragment give 12 > 10, so this throws.
            if (offset < 0 || length < 0 || offset + length > fragment.Count)
                throw new ArgumentOutOfRangeException("length", "The view does not fit in the buffer.");
            _fragment = fragment;
            _offset = offset;
            _length = length;
        }

        public FlowBuffer(FlowBuffer buffer, int offset, int length)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (offset < 0 || length < 0 || offset + length > buffer.Length)
                throw new ArgumentOutOfRangeException("length", "The view does not fit in the buffer.");
            _fragment = buffer._fragment;
            // Offsets stack: a view at 20 of a view at 10 reads the fragment from position 30.
            _offset = buffer._offset + offset;
            _length = length;
        }

        public int Length
        {
            get { return _length; }
        }

        public byte this[int index]
        {
            get
            {
                if (index < 0 || index >= _length)
                    throw new IndexOutOfRangeException();
                return _fragment[_offset + index];
            }
        }

        public int GetInt(int offset)
        {
            // Bytes 0x00 0x00 0x01 0x02 give 258; a first byte of 0x80 or more gives a negative
            // int.
            return (this[offset] << 24) | (this[offset + 1] << 16) | (this[offset + 2] << 8) | this[offset + 3];
        }

        public ushort GetUInt16(int offset)
        {
            return (ushort)((this[offset] << 8) | this[offset + 1]);
        }

        /// <summary>
        /// Copies length bytes from sourceOffset of this view to destination at destinationOffset.
        /// </summary>
        public void CopyTo(byte[] destination, int sourceOffset, int length, int destinationOffset)
        {
            if (sourceOffset < 0 || length < 0 || sourceOffset + length > _length)
                throw new ArgumentOutOfRangeException("length");
            // The bounds check covers only this view's length, and the copy adds the fragment's
            // own offset to reach its underlying array.
            System.Array.Copy(_fragment.Array, _fragment.Offset + _offset + sourceOffset, destination, destinationOffset, length);
        }
    }
}
