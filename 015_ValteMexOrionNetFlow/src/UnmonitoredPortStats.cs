/*
 * Accumulates monitored and unmonitored PDU counts across threads with Interlocked and hands the
 * totals to StatsDAL when StatUpdate runs; dropped unmonitored PDUs go straight to a performance
 * counter instead.
 */
using System.Threading;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Class holds collection of statistics of not monitoring NetFlows.
    /// </summary>
    internal class UnmonitoredPortStats : IUnmonitoredPortStats
    {
        private int _monitoredPDUCount;
        private int _unmonitoredPDUCount;
        private readonly string _receiverID;

        public UnmonitoredPortStats(string receiverID)
        {
            _receiverID = receiverID;
        }

        public void IncrementPDUCount(int monitored, int unmonitored, int unmonitoredDropped)
        {   
            // Zero or negative amounts are ignored, so a call with (3, 0, 0) adds 3 to the
            // monitored count only.
            if (monitored > 0)
            {
                Interlocked.Add(ref _monitoredPDUCount, monitored);                
            }
            if (unmonitored > 0)
            {
                Interlocked.Add(ref _unmonitoredPDUCount, unmonitored);
            }
            if (unmonitoredDropped > 0)
            {
                SWPerfMonCounters.IncrementCounter("PDU Dropped: Unmonitored Port", (long)unmonitoredDropped);
            }
        }

        public void IncrementMonitoredPDUCount()
        {
            IncrementPDUCount(1, 0, 0);
        }

        public void IncrementUnmonitoredPDUCount()
        {
            IncrementPDUCount(0, 1, 0);
        }

        public void StatUpdate()
        {
            // Each counter is swapped to 0 and its old value reported, so each report carries only
            // what arrived since the previous one; an increment landing between the two exchanges
            // can pair with a different monitored count.
            var monitoredTemp = Interlocked.Exchange(ref _monitoredPDUCount, 0);
            var unmonitoredTemp = Interlocked.Exchange(ref _unmonitoredPDUCount, 0);
            StatsDAL.UpdateReceiverStats(_receiverID, monitoredTemp, unmonitoredTemp);
        }
    }
}
