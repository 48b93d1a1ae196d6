/*
 * Unidirectional Top XX entity: only Tx counters are stored, and every Rx counter reads as zero.
 * The in and out totals are the matching Tx values, and the overall totals add the in and out Tx
 * values, so 100 in bytes and 50 out bytes give a TotalBytes of 150.
 */
using System;

namespace ValteMex.Orion.NetFlow.TopXXProcessing
{
	public class TopXXEntity<T> : TopXXTypedEntity<T> where T : struct
	{
		public override long TotalInBytes
		{
			get
			{
				return TotalInTxBytes;
			}
		}

		public override long TotalInTxBytes { get; set; }

		public override long TotalInRxBytes
		{
			get
			{
				return 0;
			}

			set
			{
				// Assigning zero is accepted silently, so code that resets every counter still
				// works; any nonzero value throws NotSupportedException.
				if (value != 0)
				{
					throw new NotSupportedException("undirectional entity does not have Rx direction bytes");
				}
			}
		}

		public override long TotalOutBytes
		{
			get
			{
				return TotalOutTxBytes;
			}
		}

		public override long TotalOutTxBytes { get; set; }

		public override long TotalOutRxBytes
		{
			get
			{
				return 0;
			}

			set
			{
				// Same rule as TotalInRxBytes: only zero is accepted.
				if (value != 0)
				{
					throw new NotSupportedException("undirectional entity does not have Rx direction bytes");
				}
			}
		}

		public override long TotalInPackets
		{
			get
			{
				return TotalInTxPackets;
			}
		}

		public override long TotalInTxPackets { get; set; }

		public override long TotalInRxPackets
		{
			get
			{
				return 0;
			}

			set
			{
				if (value != 0)
				{
					throw new NotSupportedException("undirectional entity does not have Rx direction packets");
				}
			}
		}

		public override long TotalOutPackets
		{
			get
			{
				return TotalOutTxPackets;
			}
		}

		public override long TotalOutTxPackets { get; set; }

		public override long TotalOutRxPackets
		{
			get
			{
				return 0;
			}

			set
			{
				if (value != 0)
				{
					throw new NotSupportedException("undirectional entity does not have Rx direction packets");
				}
			}
		}

		public override long TotalBytes
		{
			get
			{
				// Since the Rx counters are always zero, the totals need only the Tx fields.
				return TotalInTxBytes + TotalOutTxBytes;
			}
		}

		public override long TotalPackets
		{
			get
			{
				return TotalInTxPackets + TotalOutTxPackets;
			}
		}
	}
}
