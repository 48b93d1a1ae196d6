// Stand-in for the platform's results of one SNMP job run (job engine v2 SNMP jobs; the maker's platform, not available).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Jobs2
{
    [DataContract]
    public class SnmpJobResults
    {
        public SnmpJobResults()
        {
            Results = new List<SnmpResult>();
        }

        [DataMember] public DateTime RetrieveTime { get; set; }
        [DataMember] public List<SnmpResult> Results { get; set; }
    }
}
