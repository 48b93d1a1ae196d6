using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// The SNMP requests of a CBQoS poll job: the columns of the service policy, objects, policy-map
    /// and class-map tables and of the class-map statistics. The configuration index column alone
    /// tells whether a node has CBQoS and makes the availability job.
    /// </summary>
    internal class SnmpCbqosRequests
    {
        private readonly List<SnmpRequest> _requests;

        public SnmpCbqosRequests()
        {
            var oids = new List<string>
            {
                "1.3.6.1.4.1.9.9.166.1.1.1.1.2", "1.3.6.1.4.1.9.9.166.1.1.1.1.3", "1.3.6.1.4.1.9.9.166.1.1.1.1.4",
                "1.3.6.1.4.1.9.9.166.1.5.1.1.2", "1.3.6.1.4.1.9.9.166.1.5.1.1.3", "1.3.6.1.4.1.9.9.166.1.5.1.1.4",
                "1.3.6.1.4.1.9.9.166.1.6.1.1.1", "1.3.6.1.4.1.9.9.166.1.6.1.1.2",
                "1.3.6.1.4.1.9.9.166.1.7.1.1.1", "1.3.6.1.4.1.9.9.166.1.7.1.1.2", "1.3.6.1.4.1.9.9.166.1.7.1.1.3"
            };
            oids.AddRange(CbqosStatsDescription.Values.Select(d => d.RequestOid));
            _requests = oids.Select(oid => new SnmpRequest(oid, SnmpRequestType.GetSubtree)).ToList();
            ConfigIndexRequest = _requests.First(r => r.OID == "1.3.6.1.4.1.9.9.166.1.5.1.1.2");
        }

        public IEnumerable<SnmpRequest> AllRequests
        {
            get { return _requests; }
        }

        public SnmpRequest ConfigIndexRequest { get; private set; }

        public SnmpRequest GetRequest(Guid requestId)
        {
            return _requests.FirstOrDefault(r => r.RequestID == requestId);
        }
    }
}
