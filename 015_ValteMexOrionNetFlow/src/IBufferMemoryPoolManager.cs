/*
 * This byte segment pool lends a segment through Checkout and takes it back through Checkin, while
 * counters report free, used and total.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IBufferMemoryPoolManager
	{
		long Free { get; }
		long Used { get; }
		long Total { get; }
		int SegmentSize { get; }
		void Checkin(ArrayFragment<byte> segment);
		ArrayFragment<byte> Checkout();
		void Compact();
	}
}
