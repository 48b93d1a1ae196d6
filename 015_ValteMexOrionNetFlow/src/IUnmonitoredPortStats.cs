/*
 * These counters track monitored, unmonitored and dropped unmonitored PDUs, incremented singly or
 * in batches, with StatUpdate as a separate call.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IUnmonitoredPortStats
	{
		void IncrementPDUCount(int monitored, int unmonitored, int unmonitoredDropped);
		void IncrementMonitoredPDUCount();
		void IncrementUnmonitoredPDUCount();
		void StatUpdate();
	}
}
