/*
 * Runs class-based QoS collection through CBQoSDAL when enabled and raises one event per interface
 * that the data layer reports as unmonitored. The constructor passes the enabled flag to the data
 * layer, and the parameterless constructor enables collection.
 */
using System;
using System.Collections.Generic;
using ValteMex.Logging;
using ValteMex.Orion.NetFlow.DAL;

namespace ValteMex.Orion.NetFlow
{
    internal class CBQoSManager
    {
        private static readonly Log _log = new Log();

        public CBQoSManager()
            : this(true)
        {
        }

        public CBQoSManager(bool enabled)
        {
            // The flag is stored here and also sent to the data layer, so the database side learns
            // the same setting.
            cbQoSEnabled = enabled;
            CBQoSDAL.EnableCBQoS(cbQoSEnabled);
        }

        public void CollectData()
        {
            if (!cbQoSEnabled)
                return;
            if (_log.IsDebugEnabled)
                _log.Debug("CBQoSCollectData - started");

            List<NodeInterfaceID> list;
            // The DAL fills list with interfaces that are not monitored; events are raised only
            // when it also returns true.
            bool hasUnmonitoredInterface = CBQoSDAL.CollectData(out list);
            if (hasUnmonitoredInterface)
            {
                foreach (NodeInterfaceID item in list)
                {
                    FireUnmonitoredInterfaceEvent(item);
                }
            }
            if (_log.IsDebugEnabled)
                _log.Debug("CBQoSCollectData - finished");
        }

        public event EventHandler<UnmonitoredInterfaceNodeWarningEventArgs> UnmonitoredInterfaceEventHandler;

        private void FireUnmonitoredInterfaceEvent(NodeInterfaceID item)
        {
            // With no subscribers nothing is built or raised.
            if (UnmonitoredInterfaceEventHandler != null)
            {
                // Each warning is tagged with StreamType "CBQoS" so handlers can tell it apart
                // from other flow sources.
                var args = new UnmonitoredInterfaceNodeWarningEventArgs(
                    item.InterfaceId,
                    item.InterfaceIndex,
                    item.IPAddress,
                    item.InterfaceName
                    )
                {
                    StreamType = "CBQoS"
                };
                UnmonitoredInterfaceEventHandler(this, args);
            }
        }

        private bool cbQoSEnabled;
    }
}
