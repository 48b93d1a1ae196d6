using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.SNMP
{
    /// <summary>
    /// What a processor's SNMP job asks of a node, and how often.
    /// </summary>
    public class SnmpJobRequestDescription
    {
        public SnmpJobRequestDescription()
        {
            SnmpRequests = new List<SnmpRequest>();
        }

        public TimeSpan Interval { get; set; }
        public List<SnmpRequest> SnmpRequests { get; set; }
    }
}
