// Stand-in SNMP device (an agent on this machine, for the collector's SNMP jobs to run against; no device here): it
// answers SNMP v1/v2c Get, GetNext and GetBulk for the variables it is given, on a loopback UDP port, to the
// right community only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ValteMex.Net.SNMP
{
    public sealed class SnmpDevice : IDisposable
    {
        private readonly UdpClient socket;
        private readonly string community;
        private readonly SortedDictionary<string, string> variables = new SortedDictionary<string, string>(Comparer<string>.Create(CompareOids));
        private readonly Thread thread;

        public SnmpDevice(string community, IDictionary<string, string> values)
        {
            this.community = community;
            foreach (KeyValuePair<string, string> value in values)
                variables[value.Key] = value.Value;
            socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            thread = new Thread(Serve) { IsBackground = true, Name = "SnmpDevice" };
            thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)socket.Client.LocalEndPoint).Port; }
        }

        private static int CompareOids(string a, string b)
        {
            uint[] x = a.Split('.').Select(uint.Parse).ToArray(), y = b.Split('.').Select(uint.Parse).ToArray();
            for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
                if (x[i] != y[i])
                    return x[i].CompareTo(y[i]);
            return x.Length.CompareTo(y.Length);
        }

        private void Serve()
        {
            while (true)
            {
                IPEndPoint from = null;
                byte[] request;
                try
                {
                    request = socket.Receive(ref from);
                }
                catch (Exception)
                {
                    return;
                }
                int version, requestId, nonRepeaters, maxRepetitions;
                string asked;
                byte type;
                var bindings = Ber.Parse(request, out version, out asked, out type, out requestId, out nonRepeaters, out maxRepetitions);
                if (asked != community)
                    continue;
                var answers = new List<KeyValuePair<string, byte[]>>();
                int status = 0;
                foreach (string oid in bindings.Select(b => b.Key))
                {
                    if (type == Ber.GetRequest)
                    {
                        string value;
                        if (variables.TryGetValue(oid, out value))
                            answers.Add(new KeyValuePair<string, byte[]>(oid, Ber.Str(value)));
                        else if (version == 0)
                            status = 2;
                        else
                            answers.Add(new KeyValuePair<string, byte[]>(oid, Ber.Tlv(0x81)));
                        continue;
                    }
                    int count = type == Ber.GetBulkRequest ? Math.Max(1, maxRepetitions) : 1;
                    var following = variables.Where(v => CompareOids(v.Key, oid) > 0).Take(count).ToList();
                    foreach (KeyValuePair<string, string> v in following)
                        answers.Add(new KeyValuePair<string, byte[]>(v.Key, Ber.Str(v.Value)));
                    if (following.Count < count)
                    {
                        if (version == 0)
                            status = 2;
                        else
                            answers.Add(new KeyValuePair<string, byte[]>(following.Count > 0 ? following.Last().Key : oid, Ber.Tlv(Ber.EndOfMibView)));
                    }
                }
                // On error RFC 1157 returns the request's bindings and the failing index; this
                // device sends none and index 0.
                byte[] response = Ber.Message(version, community, Ber.Response, requestId, status, 0, status == 0 ? answers : Enumerable.Empty<KeyValuePair<string, byte[]>>());
                socket.Send(response, response.Length, from);
            }
        }

        public void Dispose()
        {
            socket.Close();
        }
    }
}
