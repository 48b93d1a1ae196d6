// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): what to ask of which agent.
using System;
using System.Collections.Generic;

namespace ValteMex.Net.SNMP
{
    public class SNMPRequest
    {
        public SNMPRequest()
        {
            OIDs = new List<string>();
            SessionHandle = new SNMPSessionHandle();
            SNMPVersion = SNMPProtocolVersion.V2c;
            TargetPort = 161;
            Timeout = TimeSpan.FromSeconds(2);
            MaxReps = 10;
            Community = "public";
        }

        public string IPAddress { get; set; }
        public int TargetPort { get; set; }
        public string Community { get; set; }
        public SNMPProtocolVersion SNMPVersion { get; set; }
        public SNMPSessionHandle SessionHandle { get; set; }
        public SNMPQueryType QueryType { get; set; }
        public List<string> OIDs { get; private set; }
        public TimeSpan Timeout { get; set; }
        /// <summary>How many variables a walk asks for at a time (SNMPv2c GetBulk).</summary>
        public int MaxReps { get; set; }
    }
}
