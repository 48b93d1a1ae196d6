// Stand-in for the maker's SNMP library (ValteMex.Net.SNMP, not available): queries an agent over UDP with SNMP v1/v2c
// (Get, GetNext, a GetNext or GetBulk walk for a table); SNMPv3's security is not rebuilt and is answered as an error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace ValteMex.Net.SNMP
{
    public class SNMPManager
    {
        private static int requestIds = Environment.TickCount & 0xFFFF;

        /// <summary>A request with the defaults: SNMPv2c, port 161, community "public", 2 seconds.</summary>
        public SNMPRequest DefaultInfo
        {
            get { return new SNMPRequest(); }
        }

        public SNMPResponse Query(SNMPRequest request, bool wait)
        {
            var response = new SNMPResponse();
            if (request.SNMPVersion == SNMPProtocolVersion.V3)
            {
                response.ErrorNumber = 1;
                response.ErrorDescription = "SNMPv3 is not supported.";
                return response;
            }
            try
            {
                using (var client = new UdpClient(request.IPAddress, request.TargetPort))
                {
                    client.Client.ReceiveTimeout = (int)request.Timeout.TotalMilliseconds;
                    foreach (string oid in request.OIDs)
                    {
                        if (request.QueryType == SNMPQueryType.TableMIB)
                            Walk(client, request, oid, response);
                        else
                            response.OIDs.AddRange(Ask(client, request, request.QueryType == SNMPQueryType.Get ? Ber.GetRequest : Ber.GetNextRequest, oid, 0, response));
                        if (response.ErrorNumber != 0)
                            break;
                    }
                }
            }
            catch (SocketException ex)
            {
                response.ErrorNumber = ex.ErrorCode == 0 ? 1 : ex.ErrorCode;
                response.ErrorDescription = ex.SocketErrorCode == SocketError.TimedOut ? "Request timed out." : ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Every variable under the table's OID; when there is none, the variable that follows the
        /// OID (outside the table, or without a value), so that the answer tells what the agent has.
        /// </summary>
        private static void Walk(UdpClient client, SNMPRequest request, string tableOid, SNMPResponse response)
        {
            string next = tableOid;
            int before = response.OIDs.Count;
            while (response.ErrorNumber == 0)
            {
                byte type = request.SNMPVersion == SNMPProtocolVersion.V1 ? Ber.GetNextRequest : Ber.GetBulkRequest;
                List<SNMPOID> found = Ask(client, request, type, next, request.MaxReps, response);
                foreach (SNMPOID oid in found)
                {
                    if (oid.Value == null || !oid.OID.StartsWith(tableOid + "."))
                    {
                        if (response.OIDs.Count == before)
                            response.OIDs.Add(oid);
                        return;
                    }
                    response.OIDs.Add(oid);
                    next = oid.OID;
                }
                if (found.Count == 0)
                    return;
            }
        }

        private static List<SNMPOID> Ask(UdpClient client, SNMPRequest request, byte type, string oid, int maxRepetitions, SNMPResponse response)
        {
            int requestId = System.Threading.Interlocked.Increment(ref requestIds);
            byte[] message = Ber.Message(request.SNMPVersion == SNMPProtocolVersion.V1 ? 0 : 1, request.Community, type, requestId, 0,
                type == Ber.GetBulkRequest ? maxRepetitions : 0, new[] { new KeyValuePair<string, byte[]>(oid, Ber.Tlv(Ber.Null)) });
            client.Send(message, message.Length);
            while (true)
            {
                IPEndPoint from = null;
                byte[] answer = client.Receive(ref from);
                int version, id, status, index;
                string community;
                byte pduType;
                var bindings = Ber.Parse(answer, out version, out community, out pduType, out id, out status, out index);
                if (id != requestId)
                    continue;
                if (status != 0)
                {
                    response.ErrorNumber = status;
                    response.ErrorDescription = status == 2 ? "No such name." : "SNMP error " + status + ".";
                    return new List<SNMPOID>();
                }
                return bindings.Select(b => new SNMPOID(b.Key, Ber.ToText(b.Value.Key, b.Value.Value))).ToList();
            }
        }
    }
}
