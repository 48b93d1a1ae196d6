// Stand-in for the platform's SNMP variable of a job result (job engine v2 SNMP jobs; the maker's platform, not available).
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Jobs2
{
    [DataContract]
    public class SnmpOID
    {
        public SnmpOID(string oid, string value, string valueType)
        {
            OID = oid;
            Value = value;
            ValueType = valueType;
        }

        [DataMember] public string OID { get; set; }
        [DataMember] public string Value { get; set; }
        [DataMember] public string ValueType { get; set; }
    }
}
