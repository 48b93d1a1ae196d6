using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Containers for class that contains physical locations,
    /// which can be accessed through an address.
    /// </summary>
    [DataContract(Name="hostAddress", Namespace="http://schemas.valtemex.com/2008/03/jobengine")]
    public class HostAddress
    {
        /// <summary>
        /// Deserialization writes these fields directly and bypasses the null check in the
        /// constructor.
        /// </summary>
        [DataMember( Name="address", Order=1)]
        private string address;
        [DataMember(Name="addressType", Order = 1)]
        private AddressType addressType;

        /// <summary>
        /// Creates instance of HostAddress class.
        /// </summary>
        public HostAddress()
        {
            // The None type has no case in DistributionPolicySpecBuilder, so a default-built
            // address is rejected there until AddressType is set.
            this.address = string.Empty;
            this.addressType = AddressType.None;
        }

        /// <summary>
        /// Creates instance of HostAddress class for selected address and address type.
        /// </summary>
        /// <param name="address">Address of the address.</param>
        /// <param name="type">Type of the address/</param>
        public HostAddress(string address, AddressType type)
        {
            // Null is rejected but an empty string is allowed, and the type is not checked.
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            this.address = address;
            this.addressType = type;
        }

        /// <summary>
        /// Gets or sets addres in case of network address or
        /// enginel name in case of job empty job pool. 
        /// </summary>
        public string Address
        {
            get { return address; }
            // Unlike the constructor, this setter accepts null.
            set { address = value; }
        }

        /// <summary>
        /// Gets or sets address type.
        /// </summary>
        public AddressType AddressType
        {
            set { addressType = value; }
            get { return addressType; }
        }
    }
}
