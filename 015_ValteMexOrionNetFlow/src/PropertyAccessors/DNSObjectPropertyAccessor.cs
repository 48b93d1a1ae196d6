using System;

namespace ValteMex.Orion.NetFlow.PropertyAccessors
{
    /// <summary>
    /// Property accessor for DNSObject -- Provides PropertyAccessor-type logic beyond that of
    /// DNSObject.cs -- This is the specialized definition for each type of PropertyAccessor. 
    /// The rest of the logic is in DNSObject.cs.
    /// </summary>
    /// <remarks>
    /// This is the definition of the Property Accessor as required by the ValteMex.Orion.Netflow SharedTables 
    /// implementation. All of the code in this implementation acts just as a typical static object as 
    /// defined in the spec.
    /// </remarks>
    /// <seealso cref="DNSObject.cs"/>
    /// <seealso cref="SharedTables.cs"/>
    /// <seealso cref="UniqueColumnAttribute.cs"/>
    internal class DNSObjectPropertyAccessor : PropertyAccessorBase<DNSObject>
    {
        /// <summary>
        /// Simple string array containing property names exposed by DNSObject.cs.
        /// </summary>
        public static readonly string[] DNSObjectColumns = new[] { 
            "IPAddressSort", "Hostname", "CacheExpiration", "CacheDelete", "FullHostname", "Domain" };

        /// <summary>
        /// A single shared instance. The accessor has no instance state, so one instance can serve
        /// every caller.
        /// </summary>
        public static readonly DNSObjectPropertyAccessor Default = new DNSObjectPropertyAccessor();

        /// <summary>
        /// Provides a list of strings of all the property names in columns.
        /// </summary>
        public override string[] Columns
        {
            get { return DNSObjectColumns; }
        }

        /// <summary>
        /// Definition of PropertyAccessor logic -- given an instance and the name of a column, returns
        /// the appropriate value.
        /// </summary>
        /// <param name="obj">Instance of an object to get value from.</param>
        /// <param name="index">Column index to use.</param>
        /// <returns>The value of the property at index in obj.</returns>
        public override object GetValue(DNSObject obj, int index)
        {
            // The cases follow the order of DNSObjectColumns. If a column is added, reordered or
            // removed, both the array and this switch must change together, or values will be
            // stored under the wrong names. An index outside 0 to 5 throws
            // ArgumentOutOfRangeException.
            switch (index)
            {
                case 0: return obj.IPAddressSort;
                case 1: return obj.Hostname;
                case 2: return obj.CacheExpiration;
                case 3: return obj.CacheDelete;
                case 4: return obj.FullHostname;
                case 5: return obj.Domain;
                default: throw new System.ArgumentOutOfRangeException("index");
            }
        }
    }
}
