/*
 * Abstract base for Top XX traffic entities keyed by a struct aggregation key. Subclasses supply
 * the byte and packet counters. This class holds the key, interval, start time and interface ID,
 * and defines equality over the interface, key, start time and derived totals.
 */
using System;

namespace ValteMex.Orion.NetFlow.TopXXProcessing
{
	public abstract class TopXXTypedEntity<T> : ValteMex.Orion.NetFlow.Interfaces.ITopXXEntity where T : struct
	{
		public abstract long TotalInBytes { get; }

		public abstract long TotalInTxBytes { get; set; }

		public abstract long TotalInRxBytes { get; set; }

		public abstract long TotalOutBytes { get; }

		public abstract long TotalOutTxBytes { get; set; }

		public abstract long TotalOutRxBytes { get; set; }

		public abstract long TotalInPackets { get; }

		public abstract long TotalInTxPackets { get; set; }

		public abstract long TotalInRxPackets { get; set; }

		public abstract long TotalOutPackets { get; }

		public abstract long TotalOutTxPackets { get; set; }

		public abstract long TotalOutRxPackets { get; set; }

		public abstract long TotalBytes { get; }

		public abstract long TotalPackets { get; }

		public T AggregationKey { get; set; }

		public override bool Equals(object obj)
		{
			var objAsTopXXTypedEntity = obj as TopXXTypedEntity<T>;
			if (objAsTopXXTypedEntity == null)
			{
				return false;
			}
			// Compares the derived in and out totals rather than the separate Tx and Rx fields,
			// and ignores Interval. The key is compared boxed, so T's own Equals decides.
			return (InterfaceID == objAsTopXXTypedEntity.InterfaceID) && (AggregationKeyWrap.Equals(objAsTopXXTypedEntity.AggregationKeyWrap)) && (StartTime == objAsTopXXTypedEntity.StartTime) && (TotalInBytes == objAsTopXXTypedEntity.TotalInBytes) && (TotalInPackets == objAsTopXXTypedEntity.TotalInPackets) && (TotalOutBytes == objAsTopXXTypedEntity.TotalOutBytes) && (TotalOutPackets == objAsTopXXTypedEntity.TotalOutPackets);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public long Interval { get; set; }

		public DateTime StartTime { get; set; }

		public int InterfaceID { get; set; }

		/// <summary>
		/// Boxes the struct key so it can be compared or passed as a plain object.
		/// </summary>
		public object AggregationKeyWrap
		{
			get
			{
				return AggregationKey;
			}
		}
	}
}
