// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): a variable of a response.
namespace ValteMex.Net.SNMP
{
    public class SNMPOID
    {
        public SNMPOID(string oid, string value)
        {
            OID = oid;
            Value = value;
        }

        public string OID { get; private set; }
        /// <summary>The value as text; null when the agent has none.</summary>
        public string Value { get; private set; }
    }
}
