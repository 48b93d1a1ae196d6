using System;
using System.Collections.Generic;
using System.Threading;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Helper class for versions of monitored flows. 
    /// </summary>
    internal class MonitoredFlowVersionsCache
    {
        #region MonitoredFlowVersions

        private const string IGNORE_NETFLOW_V1 = "IgnoreNetFlowV1";
        private const string IGNORE_NETFLOW_V5 = "IgnoreNetFlowV5";
        private const string IGNORE_NETFLOW_V9 = "IgnoreNetFlowV9";
        private const string IGNORE_SFLOW_V5 = "IgnoreSFlowV5";

        /// <summary>
        /// Updates cache.
        /// </summary>
        public void Refresh()
        {
            // Settings are read outside the lock so that only the list swap is done under the
            // writer lock.
            var version = UpdatePacketFactories();
            // The call waits at most 250 ms for the lock and throws if it times out, so the cache
            // stays unchanged.
            this.rwLock.AcquireWriterLock(250);
            try
            {
                packetFactories = version;
            }
            finally
            {
                this.rwLock.ReleaseLock();
            }
        }

        /// <summary>
        /// Updates monitored netflow protocols
        /// </summary>
        private static List<IFlowPacketFactory> UpdatePacketFactories()
        {
            var settings = FlowEnginesDAL.FindEngineSettings(AppContext.HostName);
            var factories = new List<IFlowPacketFactory>();

            // a protocol is used unless a setting explicitly ignores it
            object value;
            // A missing setting or a value of 0 keeps the protocol; any non-zero value drops it.
            // For example, IgnoreNetFlowV9 = 1 leaves V1, V5 and sFlow v5.
            if (!settings.TryGetValue(IGNORE_NETFLOW_V1, out value) || Convert.ToInt32(value) == 0)
                factories.Add(new NetFlowV1PacketFactory());

            if (!settings.TryGetValue(IGNORE_NETFLOW_V5, out value) || Convert.ToInt32(value) == 0)
                factories.Add(new NetFlowV5PacketFactory());

            if (!settings.TryGetValue(IGNORE_SFLOW_V5, out value) || Convert.ToInt32(value) == 0)
                factories.Add(new SFlowV5PacketFactory());

            if (!settings.TryGetValue(IGNORE_NETFLOW_V9, out value) || Convert.ToInt32(value) == 0)
                factories.Add(new V9PacketFactory());

            // The list is in the order V1, V5, sFlow v5, V9.
            return factories;
        }

        /// <summary>
        /// Gets packet factories.
        /// </summary>
        public List<IFlowPacketFactory> PacketFactories
        {
            // Returned without taking the lock; callers get whichever list was last swapped in and
            // must not change it.
            get { return packetFactories; }
        }
        #endregion

        //Prepare and save the NetFlow packet factories
        private static List<IFlowPacketFactory> packetFactories = new List<IFlowPacketFactory>();
        //rwLock controls the thread access to the packetFatories list.
        private readonly ReaderWriterLock rwLock = new ReaderWriterLock();
    }
}
