/*
 * Exposes one NetFlow v9 data record as an IFlowPDU without copying it: each property asks the
 * template to read its field from the record's buffer on every access. Addresses can be read as
 * dotted text, as a sortable number, or as the raw value.
 */
namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// One NetFlow v9 data record, read through its template on each property access.
    /// </summary>
    internal class V9FlowPDU : IFlowPDU
    {
        private readonly FlowBuffer _buffer;
        private readonly V9Template _template;
        private readonly long _reportingIP;

        public V9FlowPDU(FlowBuffer buffer, V9Template template, long reportingIP)
        {
            _buffer = buffer;
            _template = template;
            _reportingIP = reportingIP;
        }

        private ulong Get(V9TemplateField field)
        {
            return _template.GetField(_buffer, field);
        }

        private static string ToDotted(ulong address)
        {
            return string.Format("{0}.{1}.{2}.{3}", (address >> 24) & 0xFF, (address >> 16) & 0xFF, (address >> 8) & 0xFF, address & 0xFF);
        }

        private static double ToDouble(ulong address)
        {
            return ((address >> 24) & 0xFF) * 1000000000.0 + ((address >> 16) & 0xFF) * 1000000.0 + ((address >> 8) & 0xFF) * 1000.0 + (address & 0xFF);
        }

        public string DestinationIPAddress { get { return ToDotted(Get(V9TemplateField.DestAddress)); } }
        public double DestinationIPAddressToDouble { get { return ToDouble(Get(V9TemplateField.DestAddress)); } }
        public long DestinationIPAddressToLong { get { return (long)Get(V9TemplateField.DestAddress); } }
        /// <summary>
        /// The casts to int and byte narrow the 64-bit field value; in an unchecked context they
        /// keep only its low bits.
        /// </summary>
        public int DestinationPort { get { return (int)Get(V9TemplateField.DestPort); } }
        public int InputIfIndex { get { return (int)Get(V9TemplateField.InterfaceRx); } }
        public byte IPProtocolType { get { return (byte)Get(V9TemplateField.Protocol); } }
        public long NumberOfLayer3Octets { get { return (long)Get(V9TemplateField.Bytes); } }
        public long NumberOfPackets { get { return (long)Get(V9TemplateField.Packets); } }
        public int OutputIfIndex { get { return (int)Get(V9TemplateField.InterfaceTx); } }
        /// <summary>
        /// Comes from the packet that made the record, not from the record's own fields.
        /// </summary>
        public long ReportingIP { get { return _reportingIP; } }
        public string SourceIPAddress { get { return ToDotted(Get(V9TemplateField.SourceAddress)); } }
        public double SourceIPAddressToDouble { get { return ToDouble(Get(V9TemplateField.SourceAddress)); } }
        public long SourceIPAddressToLong { get { return (long)Get(V9TemplateField.SourceAddress); } }
        public int SourcePort { get { return (int)Get(V9TemplateField.SourcePort); } }
        public byte TOS { get { return (byte)Get(V9TemplateField.ToS); } }
    }
}
