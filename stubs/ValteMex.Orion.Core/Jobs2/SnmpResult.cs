// Stand-in for the platform's result of one SNMP request (job engine v2 SNMP jobs; the maker's platform, not available).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Jobs2
{
    [DataContract]
    public class SnmpResult
    {
        public SnmpResult()
        {
            OIDs = new List<SnmpOID>();
        }

        [DataMember] public Guid RequestID { get; set; }
        [DataMember] public SnmpResultType ResultType { get; set; }
        [DataMember] public string ErrorMessage { get; set; }
        [DataMember] public List<SnmpOID> OIDs { get; set; }
    }
}
