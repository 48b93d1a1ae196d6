/*
 * Packs a port, its protocol and its direction into one integer and keeps the mapped application
 * ID separately. The static GetHashCode builds the packed value and the property getters unpack
 * it. The instance hash is exactly that packed value, so it ignores MapTo.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    public struct ApplicationPort : IComparable<ApplicationPort>
    {
        /// <summary>
        /// The MapTo value used by the constructors that take no application ID.
        /// </summary>
        private const int _UNMONITORED_APP_MAP_TO = -1;

        private int _data;
        private int _mapTo;

        public ApplicationPort(int port, ConditionDirection direction)
            : this(_UNMONITORED_APP_MAP_TO, port, ApplicationProtocol.Both, direction)
        { }

        public ApplicationPort(int port, ApplicationProtocol protocol, ConditionDirection direction)
            : this(_UNMONITORED_APP_MAP_TO, port, protocol, direction)
        { }

        /// <summary>
        /// Member 'data' structure details (with bits):
        /// 333............20|19...................16|15................................0|
        /// -Direction-       |----Application protocol-|------------Port-----------------|
        /// </summary>
        public ApplicationPort(int mapTo, int port, ApplicationProtocol protocol, ConditionDirection direction)
        {
            _mapTo = mapTo;
            _data = GetHashCode(port, protocol, direction);
        }

        /// <summary>
        /// Application ID port is mapped to. Can be -1
        /// </summary>
        public int MapTo
        {
            get { return _mapTo; }
            internal set { _mapTo = value; }
        }

        public int Port
        {
            get { return _data & 0xFFFF; }
        }

        public bool TCP
        {
            // TCP is bit 16 and UDP is bit 17, the first two bits of the protocol field.
            get { return ((_data >> 16) & 0x1) > 0; }
        }

        public bool UDP
        {
            get { return ((_data >> 16) & 0x2) > 0; }
        }

        public ConditionDirection Direction
        {
            get { return (ConditionDirection)Enum.ToObject(typeof(ConditionDirection), _data >> 20); }
        }

        public override int GetHashCode()
        {
            return _data;
        }

        public static int GetHashCode(int port, ApplicationProtocol protocol, ConditionDirection direction)
        {
			// The protocol must fit its 4-bit field; a larger value throws before any bits are
			// combined.
			if( (int)protocol > 0xF)
                throw new ArgumentOutOfRangeException("Protocol can't be bigger than 0xF");

			if( (int)direction > 0xF )
				throw new ArgumentOutOfRangeException("Direction can't be bigger than 0xF");

            // With port 80, protocol value 1 and direction value 2, 80 | 1<<16 | 2<<20 gives 80 +
            // 65536 + 2097152 = 2162768.
            int data = port;
            data |= (int)protocol << 16;
            data |= (int)direction << 20;

            return data;
        }

        #region IComparable<ApplicationPort> Members

        public int CompareTo(ApplicationPort other)
        {
            // Orders by port alone, so a sort leaves entries that share a port but differ in
            // protocol or direction as ties.
            return this.Port.CompareTo(other.Port);
        }

        #endregion
    }
}
