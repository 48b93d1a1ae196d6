/*
 * Holds one flow detail record: a key made of start time, source and destination address sort
 * values and ports, ToS, receive and transmit interface IDs and protocol, plus packet and byte
 * totals. Equality, both hash codes and the hash string use only the key fields. Two rows with
 * different totals for the same key therefore compare equal and fall into the same hash bucket.
 */
using System;
using System.Text;

namespace ValteMex.Orion.NetFlow.AutoFlushing
{
    internal class NetFlowDetailRow
    {
        private int _sourcePort;
        private int _destPort;
        private int _toS;
        private int _interfaceIDRx;
        private int _interfaceIDTx;
        private int _sourceIPSort;
        private int _destIPSort;
        /// <summary>
        /// The totals take no part in Equals or GetHashCode, so they can change while the row sits
        /// in a hash-based collection without breaking lookups.
        /// </summary>
        private float _totalPackets;
        private float _totalBytes;
        private DateTime _startTime;
        private byte _protocol;

        public DateTime StartTime
        {
            get { return _startTime; }
            set 
            {
                _startTime = value; 
            }
        }

        public int SourceIPSort
        {
            get { return _sourceIPSort; }
            set { _sourceIPSort = value; }
        }

        public int SourcePort
        {
            get { return _sourcePort; }
            set { _sourcePort = value; }
        }

        public int DestIPSort
        {
            get { return _destIPSort; }
            set { _destIPSort = value; }
        }

        public int DestPort
        {
            get { return _destPort; }
            set { _destPort = value; }
        }

        public int ToS
        {
            get { return _toS; }
            set { _toS = value; }
        }

        public int InterfaceIDRx
        {
            get { return _interfaceIDRx; }
            set { _interfaceIDRx = value; }
        }

        public int InterfaceIDTx
        {
            get { return _interfaceIDTx; }
            set { _interfaceIDTx = value; }
        }

        public byte Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        public float TotalPackets
        {
            get { return _totalPackets; }
            set { _totalPackets = value; }
        }

        public float TotalBytes
        {
            get { return _totalBytes; }
            set { _totalBytes = value; }
        }

        public bool Equals(NetFlowDetailRow obj)
        {         
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Compares the nine key fields one by one; TotalPackets and TotalBytes are not
            // compared.
            return obj._startTime.Equals(_startTime) && obj._sourceIPSort == _sourceIPSort && obj._sourcePort == _sourcePort && obj._destIPSort == _destIPSort && obj._destPort == _destPort && obj._toS == _toS && obj._interfaceIDRx == _interfaceIDRx && obj._interfaceIDTx == _interfaceIDTx && obj._protocol == _protocol;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a derived type never equals a
            // NetFlowDetailRow, even when its fields match.
            if (obj.GetType() != typeof(NetFlowDetailRow)) return false;
            return Equals((NetFlowDetailRow)obj);
        }

        /// <summary>
        /// Lets a caller hash a key without building a row. The address parameters are long, and
        /// the instance overload widens its int fields. Since long.GetHashCode of a widened -5 is 4
        /// (-5 XOR -1), callers must pass those same widened values to get a matching hash.
        /// </summary>
        public static int GetHashCode(DateTime startTime, long sourceIPSort, int sourcePort, long destIPSort, int destPort, int toS, int interfaceIDRx, int interfaceIDTx, byte protocol)
        {
            int hash = startTime.GetHashCode();
            // Each step multiplies by 43 and then XORs in the next field, so field order changes
            // the result; the multiplication wraps on overflow in the default unchecked context.
            hash = (hash * 43) ^ sourceIPSort.GetHashCode();
            hash = (hash * 43) ^ sourcePort;
            hash = (hash * 43) ^ destIPSort.GetHashCode();
            hash = (hash * 43) ^ destPort;
            hash = (hash * 43) ^ toS;
            hash = (hash * 43) ^ interfaceIDRx;
            hash = (hash * 43) ^ interfaceIDTx;
            hash = (hash * 43) ^ protocol.GetHashCode();
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(_startTime, _sourceIPSort, _sourcePort, _destIPSort, _destPort, _toS, _interfaceIDRx, _interfaceIDTx, _protocol);
        }

        public string GetHashString()
        {
            var sb = new StringBuilder();
            // Produces hex fields joined by '|': source port 80 gives "50" and protocol 6 gives
            // "6". A negative int prints as the eight hex digits of its two's complement, and the
            // start time contributes only its hash, not the time itself.
            sb.AppendFormat("{0:X}|{1:X}|{2:X}|{3:X}|{4:X}|{5:X}|{6:X}|{7:X}|{8:X}",
                            _startTime.GetHashCode(),
                            _sourceIPSort,
                            _sourcePort,
                            _destIPSort,
                            _destPort,
                            _toS,
                            _interfaceIDRx,
                            _interfaceIDTx,
                            _protocol);
            return sb.ToString();
        }
    }
}
