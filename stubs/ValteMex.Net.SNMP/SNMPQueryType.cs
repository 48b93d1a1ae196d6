// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): how a request reads its OIDs.
namespace ValteMex.Net.SNMP
{
    public enum SNMPQueryType
    {
        /// <summary>The values of the OIDs themselves.</summary>
        Get = 0,
        /// <summary>The variable that follows each OID.</summary>
        GetNext = 1,
        /// <summary>Every variable under the OID (a walk of the table).</summary>
        TableMIB = 2
    }
}
