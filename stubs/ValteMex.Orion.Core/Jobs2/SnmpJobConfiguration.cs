// Stand-in for the platform's configuration of an SNMP job (job engine v2 SNMP jobs; the maker's platform, not
// available): what to ask of which agent. The community or SNMPv3 secrets travel in the job's encrypted credential.
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Jobs2
{
    [DataContract]
    public class SnmpJobConfiguration
    {
        [DataMember] public string IpAddress { get; set; }
        [DataMember] public uint Port { get; set; }
        [DataMember] public SNMPVersion Version { get; set; }
        [DataMember] public List<SnmpRequest> Requests { get; set; }
    }
}
