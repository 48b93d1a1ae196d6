/*
 * Base for sFlow sample records exposed through IFlowPDU: the constructor stores the reporting
 * agent address, sampling rate, interface indexes and uptime that every record carries, and
 * subclasses supply the address, port, protocol and size properties. Callers go through Create,
 * which picks the concrete type from the record type and hands it the same buffer and values.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    internal abstract class SFlowPDU : IFlowPDU
    {
        // methods
        protected SFlowPDU(FlowBuffer buffer, long reportingIPAddress, long sampleRate, int inputInterface, int outputInterface, long sysUpTime)
        {
            this.buffer = buffer;
            this.reportingIPAddress = reportingIPAddress;
            this.sampleRate = sampleRate;
            this.inputInterface = inputInterface;
            this.outputInterface = outputInterface;
            this.sysUpTime = sysUpTime;

        }


        /// <summary>
        /// Header records are built by SFlowRawHeaderPDU.CreateHeader rather than a constructor,
        /// and IPv4 records get an SFlowIPv4PDU; a null buffer throws before either is built.
        /// </summary>
        internal static SFlowPDU Create(FlowBuffer buffer, long ReportingIPAddress, long SampleRate, int InputInterface, int OutputInterface, long sysUpTime, FlowRecordType RecordType)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            switch (RecordType)
            {
                case FlowRecordType.SFLFLOW_HEADER:
                    return SFlowRawHeaderPDU.CreateHeader(buffer, ReportingIPAddress, SampleRate, InputInterface, OutputInterface, sysUpTime);
                case FlowRecordType.SFLFLOW_IPV4:
                    return new SFlowIPv4PDU(buffer, ReportingIPAddress, SampleRate, InputInterface, OutputInterface, sysUpTime);
            }
            // Any other record type yields null, so callers must check the result before using it.
            return null;

        }

        // properties
        public virtual int InputIfIndex
        {
            get
            {
                return inputInterface;
            }
        }

        /// <summary>
        /// Reports the sampling rate as the packet count, so a record sampled at 1 in 512 counts as
        /// 512 packets.
        /// </summary>
        public virtual long NumberOfPackets
        {
            get
            {
                return sampleRate;
            }
        }

        public virtual int OutputIfIndex
        {
            get
            {
                return outputInterface;
            }
        }

        public virtual long ReportingIP
        {
            get
            {
                return reportingIPAddress;
            }
        }

        // Abstract properties
        public abstract string DestinationIPAddress { get; }
        public abstract double DestinationIPAddressToDouble { get; }
        public abstract long DestinationIPAddressToLong { get; }
        public abstract int DestinationPort { get; }
        public abstract byte IPProtocolType { get; }
        public abstract long NumberOfLayer3Octets { get; }
        public abstract string SourceIPAddress { get; }
        public abstract double SourceIPAddressToDouble { get; }
        public abstract long SourceIPAddressToLong { get; }
        public abstract int SourcePort { get; }
        public abstract byte TOS { get; }

        // fields
        protected FlowBuffer buffer;
        /// <summary>
        /// Protected so subclasses can read the shared sample values directly instead of through
        /// the virtual getters.
        /// </summary>
        protected long reportingIPAddress;
        protected long sampleRate;
        protected int inputInterface;
        protected int outputInterface;
        private long sysUpTime;
    }
}
