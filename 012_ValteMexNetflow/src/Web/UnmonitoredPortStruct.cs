/*
 * Holds an unchangeable record of one receiver's monitored and unmonitored PDU counts, with a
 * last-update timestamp.
 */
namespace ValteMex.Netflow.Web
{
    using System;

    public struct UnmonitoredPortStruct
    {
        public readonly int UnmonitoredPDUCount;

        public readonly int MonitoredPDUCount;

        public readonly string RecieverID;

        public readonly DateTime LastUpdate;

        /// <summary>
        /// Monitored comes before unmonitored here, unlike the field order, so callers must pass
        /// the counts in this order.
        /// </summary>
        public UnmonitoredPortStruct(string recieverID, int monitoredPDU, int unmonitoredPDU, DateTime lastUpdate)
        {
            this.UnmonitoredPDUCount = unmonitoredPDU;
            this.LastUpdate = lastUpdate;
            this.MonitoredPDUCount = monitoredPDU;
            this.RecieverID = recieverID;
        }
    }
}
