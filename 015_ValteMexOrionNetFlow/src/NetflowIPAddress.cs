namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// An IPv4 address as the flow tables store it: its 32-bit value (the "IPSort"), most significant
    /// octet first.
    /// </summary>
    public class NetflowIPAddress
    {
        private readonly long _value;

        private NetflowIPAddress(long value)
        {
            _value = value;
        }

        public static NetflowIPAddress FromLong(long value)
        {
            return new NetflowIPAddress(value);
        }

        public long ToLong()
        {
            return _value;
        }

        /// <summary>Dotted form, e.g. 167772161 gives "10.0.0.1".</summary>
        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", (_value >> 24) & 0xFF, (_value >> 16) & 0xFF, (_value >> 8) & 0xFF, _value & 0xFF);
        }
    }
}
