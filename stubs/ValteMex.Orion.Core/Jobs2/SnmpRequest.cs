// Stand-in for the platform's SNMP request of a job (job engine v2 SNMP jobs; the maker's platform, not available).
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Jobs2
{
    [DataContract]
    public class SnmpRequest
    {
        public SnmpRequest()
        {
            RequestID = Guid.NewGuid();
            RequestType = SnmpRequestType.GetSubtree;
        }

        public SnmpRequest(string oid, SnmpRequestType requestType) : this()
        {
            OID = oid;
            RequestType = requestType;
        }

        [DataMember] public Guid RequestID { get; set; }
        [DataMember] public string OID { get; set; }
        [DataMember] public SnmpRequestType RequestType { get; set; }
    }
}
