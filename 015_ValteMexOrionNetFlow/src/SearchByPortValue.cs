using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The Value of the Search By Port List program.
    /// </summary>
    /// <remarks>
    /// Used as the Value in the [Key, Value] pair of the list of all queries in SearchByPort.cs.
    /// This struct also implements a custom CompareTo function.
    /// </remarks>
    internal struct SearchByPortValue : IComparable, IComparable<SearchByPortValue>
    {
        private readonly int _port;
        private readonly int _interfaceID;

        /// <summary>
        /// Port that this struct contains.
        /// </summary>
        public int Port { get { return this._port; } }
        /// <summary>
        /// Interface ID that this struct contains.
        /// </summary>
        public int InterfaceID { get { return this._interfaceID; } }

        /// <summary>
        /// Constructor for a SearchByPortValue class.
        /// </summary>
        /// <param name="port">Port that will be stored in the class.</param>
        /// <param name="interfaceID">Interface ID that will be stored in the class.</param>
        public SearchByPortValue(int port, int interfaceID)
        {
            this._port = port;
            this._interfaceID = interfaceID;
        }

        /// <summary>
        /// Custom hashing function.
        /// </summary>
        /// <returns>An Int32 representing a hash value.</returns>
        public override int GetHashCode()
        {
            //shift the interface ID into the upper bits
            Int32 tempInterfaceID = InterfaceID << 16;
            //bitwise or the results of the shift
            //and the port
            tempInterfaceID = tempInterfaceID | Port;
            //return the hashcode.
            return ((Int64)(tempInterfaceID)).GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            // Any object that is not a SearchByPortValue throws instead of returning false. This
            // includes a boxed value of another type.
            if (obj.GetType() != typeof(SearchByPortValue))
                throw new System.ArgumentException("Object to compare to isn't a SearchByAddressValue");

            SearchByPortValue val = (SearchByPortValue)obj;

            if (this.Port == val.Port &&
                this.InterfaceID == val.InterfaceID)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Compare this SearchByPortValue with another to see if it is greater than, less than, or equal.
        /// </summary>
        /// <param name="obj">Value used as the right side of the comparison.</param>
        /// <returns>-1, 0 or 1 depending on the order of the values.</returns>
        public int CompareTo(object obj)
        {
            // The non-generic overload accepts only a boxed SearchByPortValue and otherwise
            // throws. A valid value goes to the typed overload, so both overloads sort the same
            // way.
            if (obj.GetType() != typeof(SearchByPortValue))
                throw new System.ArgumentException("Object to compare to isn't a SearchByPortValue");

            SearchByPortValue val = (SearchByPortValue)obj;

            return CompareTo(val);

        }

        public int CompareTo(SearchByPortValue other)
        {
            // Sorts by port first and uses the interface ID only to break ties. For example, (80,
            // 9) sorts before (443, 1).
            if (this.Port < other.Port)
                return -1;
            else if (this.Port > other.Port)
                return 1;
            else if (this.InterfaceID < other.InterfaceID)
                return -1;
            else if (this.InterfaceID > other.InterfaceID)
                return 1;
            else
                return 0;
        }
    }
}
