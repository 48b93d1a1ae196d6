// Stand-in for the platform's lookup of a job's results by the OID of their request (job engine v2 SNMP jobs; the
// maker's platform, not available).
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Core.Jobs2
{
    public class SnmpResultGroup
    {
        private readonly IEnumerable<SnmpRequest> _requests;
        private readonly SnmpJobResults _results;

        public SnmpResultGroup(IEnumerable<SnmpRequest> requests, SnmpJobResults results)
        {
            _requests = requests;
            _results = results;
        }

        /// <summary>The result of the request for that OID, or null when there is none.</summary>
        public SnmpResult GetResultByRequestOid(string oid)
        {
            SnmpRequest request = _requests.FirstOrDefault(r => r.OID == oid);
            return request == null ? null : _results.Results.Find(r => r.RequestID == request.RequestID);
        }
    }
}
