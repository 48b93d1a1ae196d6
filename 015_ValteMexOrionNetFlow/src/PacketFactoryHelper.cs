using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Class which exposes all flow packet factory's construct methods (maintaining the ordering)
    /// reducing the amount of code needing to understand all types of flow packets.
    /// </summary>
    class PacketFactoryHelper
    {
        private static readonly Log _log = new Log();
        /// <summary>
        /// Netflow V1 packet factory
        /// </summary>
        private readonly IFlowPacketFactory NFV1PacketFactory;
        /// <summary>
        /// Netflow V5 packet factory
        /// </summary>
        private readonly IFlowPacketFactory NFV5PacketFactory;
        /// <summary>
        /// sFlow V5 packet factory
        /// </summary>
        private readonly IFlowPacketFactory SFV5PacketFactory;
        /// <summary>
        /// Netflow V9 packet factory
        /// </summary>
        private readonly IFlowPacketFactory NFV9PacketFactory;
        /// <summary>
        /// IPFIX (Netflow V10) packet factory
        /// </summary>
        private readonly IFlowPacketFactory IPFIXPacketFactory;

        /// <summary>
        /// All protocols are accepted until Refresh finds a nonzero ignore setting for them.
        /// </summary>
        private bool _ignoreNetFlowV1 = false;
        private bool _ignoreNetFlowV5 = false;
        private bool _ignoreNetFlowV9 = false;
        private bool _ignoreSFlowV5 = false;
        private bool _ignoreIPFIX = false;

        private bool _disableCounters;

        public event EventHandler<PacketConstructedEventArgs> NetFlowV1PacketConstructed;
        public event EventHandler<PacketConstructedEventArgs> NetFlowV5PacketConstructed;
        public event EventHandler<PacketConstructedEventArgs> NetFlowV9PacketConstructed;
        public event EventHandler<PacketConstructedEventArgs> SFlowV5PacketConstructed;
        public event EventHandler<PacketConstructedEventArgs> NetFlowIPFIXPacketConstructed;

        /// <summary>
        /// These are the keys looked up in the engine settings dictionary passed to Refresh.
        /// </summary>
        internal const string IGNORE_NETFLOW_V1 = "IgnoreNetFlowV1";
        internal const string IGNORE_NETFLOW_V5 = "IgnoreNetFlowV5";
        internal const string IGNORE_NETFLOW_V9 = "IgnoreNetFlowV9";
        internal const string IGNORE_SFLOW_V5 = "IgnoreSFlowV5";
        internal const string IGNORE_IPFIX = "IgnoreIPFIX";

        /// <summary>
        /// Creates a packet factory helper using the default flow packet factory instances.
        /// </summary>
        public PacketFactoryHelper() : this(new NetFlowV1PacketFactory(), new NetFlowV5PacketFactory(), new V9PacketFactory(), new SFlowV5PacketFactory(), new IPFIXFactory()) { }

        /// <summary>
        /// Creates a packet factory helper using the specified flow packet factory instances.
        /// </summary>
        /// <param name="v1PacketFactory">Packet factory instance used when constructing NetFlow V1 flow packets.</param>
        /// <param name="v5PacketFactory">Packet factory instance used when constructing NetFlow V5 flow packets.</param>
        /// <param name="v9PacketFactory">Packet factory instance used when constructing NetFlow V9 flow packets.</param>
        /// <param name="sFlowV5PacketFactory">Packet factory instance used when constructing SFlow V5 flow packets.</param>
        /// <param name="ipfixPacketFactory">Packet factory instance used when constructing IPFIX (Netflow V10) flow packets.</param>
        public PacketFactoryHelper(IFlowPacketFactory v1PacketFactory, IFlowPacketFactory v5PacketFactory, IFlowPacketFactory v9PacketFactory, IFlowPacketFactory sFlowV5PacketFactory, IFlowPacketFactory ipfixPacketFactory)
        {
            if (v1PacketFactory == null)
                throw new ArgumentNullException("v1PacketFactory");
            if (v5PacketFactory == null)
                throw new ArgumentNullException("v5PacketFactory");
            if (v9PacketFactory == null)
                throw new ArgumentNullException("v9PacketFactory");
            if (sFlowV5PacketFactory == null)
                throw new ArgumentNullException("sFlowV5PacketFactory");
            if (ipfixPacketFactory == null)
                throw new ArgumentNullException("ipfixPacketFactory");
            NFV1PacketFactory = v1PacketFactory;
            NFV5PacketFactory = v5PacketFactory;
            NFV9PacketFactory = v9PacketFactory;
            SFV5PacketFactory = sFlowV5PacketFactory;
            IPFIXPacketFactory = ipfixPacketFactory;

            // Construction loads this host's engine settings, so every ignore flag is already set
            // before the first packet is parsed.
            Refresh();
        }

        /// <summary>
        /// This only turns off the performance counter updates. The per-protocol events still fire.
        /// </summary>
        public bool CountersDisabled
        {
            get { return _disableCounters; }
            set { _disableCounters = value; }
        }

        /// <summary>
        /// Refreshes the settings for ignoring NetFlow and sFlow packet factories using this host's engine settings.
        /// </summary>
        private void Refresh()
        {
            Dictionary<string, object> settings = FlowEnginesDAL.FindEngineSettings(AppContext.HostName);
            Refresh(settings);
        }

        /// <summary>
        /// A missing key enables the protocol, and any nonzero value ignores it. Flags are assigned
        /// one at a time, so if Convert.ToInt32 throws on a value, the flags before it are already
        /// updated and the rest keep their old values.
        /// </summary>
        public void Refresh(Dictionary<string,object> settings)
        {
            object value;
            if (settings.TryGetValue(IGNORE_NETFLOW_V1, out value))
            {
                this._ignoreNetFlowV1 = Convert.ToInt32(value) != 0;
            }
            else
            {
                this._ignoreNetFlowV1 = false;
            }

            if (settings.TryGetValue(IGNORE_NETFLOW_V5, out value))
            {
                this._ignoreNetFlowV5 = Convert.ToInt32(value) != 0;
            }
            else
            {
                this._ignoreNetFlowV5 = false;
            }

            if (settings.TryGetValue(IGNORE_NETFLOW_V9, out value))
            {
                this._ignoreNetFlowV9 = Convert.ToInt32(value) != 0;
            }
            else
            {
                this._ignoreNetFlowV9 = false;
            }

            if (settings.TryGetValue(IGNORE_SFLOW_V5, out value))
            {
                this._ignoreSFlowV5 = Convert.ToInt32(value) != 0;
            }
            else
            {
                this._ignoreSFlowV5 = false;
            }

            if (settings.TryGetValue(IGNORE_IPFIX, out value))
            {
                this._ignoreIPFIX = Convert.ToInt32(value) != 0;
            }
            else
            {
                this._ignoreIPFIX = false;
            }
        }

        /// <summary>
        /// Takes a raw flow packet and attempts to parse it using all the underlying packet factories to produce an
        /// <see cref="IFlowPacket"/>.
        /// </summary>
        /// <param name="rawPacket">Raw flow packet to parse.</param>
        /// <param name="packet">The flow packet produced from parsing the raw data provided. If a flow packet
        /// could not be produced this parameter will be set to null.</param>
        /// <returns>True if a flow packet was able to be produced, otherwise false.</returns>
        public bool TryParsePacket(RawFlowPacket rawPacket, out IFlowPacket packet)
        {
            // The order is V5, V1, V9, sFlow, IPFIX, and the first factory that accepts the packet
            // wins. Reordering changes which factory claims a packet that several of them would
            // accept. An ignored protocol is skipped entirely, so its factory never sees the
            // packet.
            try
            {
                if (!_ignoreNetFlowV5 && NFV5PacketFactory.TryConstructPacket(rawPacket.RawPacket, rawPacket.Size, rawPacket.SourceAddress, rawPacket.TimeStamp, out packet))
                {
                    V5PacketConstructed(packet);
                    return true;
                }

                if (!_ignoreNetFlowV1 && NFV1PacketFactory.TryConstructPacket(rawPacket.RawPacket, rawPacket.Size, rawPacket.SourceAddress, rawPacket.TimeStamp, out packet))
                {
                    V1PacketConstructed(packet);
                    return true;
                }

                if (!_ignoreNetFlowV9 && NFV9PacketFactory.TryConstructPacket(rawPacket.RawPacket, rawPacket.Size, rawPacket.SourceAddress, rawPacket.TimeStamp, out packet))
                {
                    V9PacketConstructed(packet);
                    return true;
                }

                if (!_ignoreSFlowV5 && SFV5PacketFactory.TryConstructPacket(rawPacket.RawPacket, rawPacket.Size, rawPacket.SourceAddress, rawPacket.TimeStamp, out packet))
                {
                    SFlowPacketV5Constructed(packet);
                    return true;
                }

                if (!_ignoreIPFIX && IPFIXPacketFactory.TryConstructPacket(rawPacket.RawPacket, rawPacket.Size, rawPacket.SourceAddress, rawPacket.TimeStamp, out packet))
                {
                    IPFIXPacketConstructed(packet);
                    return true;
                }
            }
            catch (Exception exc)
            {
                // An exception from any factory, counter or event handler ends the attempt, and
                // the later factories are not tried. It is logged only at debug level.
                _log.Debug("Caught exception when attempting to parse packet", exc);
            }

            // The out parameter has to be assigned on every path, including after a caught
            // exception. The caller always gets null with a false result.
            packet = null;
            return false;
        }

        private void V1PacketConstructed(IFlowPacket packet)
        {
            // These strings are the counter names passed to SWPerfMonCounters. Changing one
            // changes which counter is incremented.
            PacketContructed(packet, "Netflow V1 Packets Received Per Second", "Netflow V1 Bytes Received Per Second", "Netflow V1 Flows Received Per Second", this.NetFlowV1PacketConstructed);
        }

        private void V5PacketConstructed(IFlowPacket packet)
        {
            PacketContructed(packet, "Netflow V5 Packets Received Per Second", "Netflow V5 Bytes Received Per Second", "Netflow V5 Flows Received Per Second", this.NetFlowV5PacketConstructed);
        }

        private void V9PacketConstructed(IFlowPacket packet)
        {
            PacketContructed(packet, "Netflow V9 Packets Received Per Second", "Netflow V9 Bytes Received Per Second", "Netflow V9 Flows Received Per Second", this.NetFlowV9PacketConstructed);
        }

        private void SFlowPacketV5Constructed(IFlowPacket packet)
        {
            PacketContructed(packet, "sFlow V5 Packets Received Per Second", "sFlow V5 Bytes Received Per Second", "sFlow V5 Flows Received Per Second", this.SFlowV5PacketConstructed);
        }

        private void IPFIXPacketConstructed(IFlowPacket packet)
        {
            PacketContructed(packet, "IPFIX Packets Received Per Second", "IPFIX Bytes Received Per Second", "IPFIX Flows Received Per Second", this.NetFlowIPFIXPacketConstructed);
        }

        /// <summary>
        /// Each packet adds 1 to the packet counter, PacketSize to the byte counter, and
        /// PDURecordCount to the flow counter and to both shared PDU counters. For example, a
        /// 1464-byte packet with 30 records adds 1, 1464, 30, 30 and 30.
        /// </summary>
        private void PacketContructed(IFlowPacket packet, string counterPacketPerSec, string counterBytPerSec, string counterFlowPerSec, EventHandler<PacketConstructedEventArgs> fireEvent)
        {
            // Both values are read once, so the counters and the event report the same numbers.
            int PDURecordCount = packet.PDURecordCount;
            int PacketSize = packet.PacketSize;

            if (!CountersDisabled)
            {
                SWPerfMonCounters.IncrementCounter(counterPacketPerSec, 1);
                SWPerfMonCounters.IncrementCounter(counterBytPerSec, PacketSize);
                SWPerfMonCounters.IncrementCounter(counterFlowPerSec, PDURecordCount);

                SWPerfMonCounters.IncrementCounter("PDU Per Second", PDURecordCount);
                SWPerfMonCounters.IncrementCounter("PDUs Received", PDURecordCount);
            }

            // This helper raises its own per-protocol event. It is separate from each factory's
            // PacketConstructed event.
            if (fireEvent != null)
            {
                fireEvent(this, new PacketConstructedEventArgs(PDURecordCount, PacketSize));
            }
        }
    }
}
