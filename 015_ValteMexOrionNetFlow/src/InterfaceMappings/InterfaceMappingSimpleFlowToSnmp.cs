using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    /// <summary>
    /// A vendor table indexed by the interface index the device puts in its flows, whose value is
    /// the SNMP ifIndex of that interface. Without a request ID of its own, the ID is made from the
    /// table's OID, so it stays the same from one start to the next.
    /// </summary>
    internal class InterfaceMappingSimpleFlowToSnmp : IInterfaceMappingType
    {
        private readonly string _oid;

        public InterfaceMappingSimpleFlowToSnmp(string oid, Guid requestId)
        {
            _oid = oid;
            RequestId = requestId != Guid.Empty ? requestId : GuidFromOid(oid);
        }

        public Guid RequestId { get; private set; }

        public SnmpRequest GetSnmpRequest()
        {
            return new SnmpRequest(_oid, SnmpRequestType.GetSubtree) { RequestID = RequestId };
        }

        public Dictionary<int, int> BuildInterfaceMappingFromSnmpResult(SnmpResult snmpResult)
        {
            var mapping = new Dictionary<int, int>();
            string prefix = _oid + ".";
            foreach (SnmpOID oid in snmpResult.OIDs)
            {
                int flowIndex, snmpIndex;
                if (oid.OID != null && oid.OID.StartsWith(prefix)
                    && int.TryParse(oid.OID.Substring(prefix.Length), out flowIndex)
                    && int.TryParse(oid.Value, out snmpIndex))
                {
                    mapping[flowIndex] = snmpIndex;
                }
            }
            return mapping;
        }

        private static Guid GuidFromOid(string oid)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.ASCII.GetBytes(oid)));
            }
        }
    }
}
