// Stand-in for the platform's monitored node model (the maker's platform, not available): the members the
// collector reads and fills.
using System.Net;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Common.Models
{
    [DataContract]
    public class Node
    {
        public Node()
        {
            ReadOnlyCredentials = new SnmpCredentials();
            SNMPPort = 161;
        }

        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string IpAddress { get; set; }
        [DataMember] public int EngineID { get; set; }
        [DataMember] public bool IsIcmp { get; set; }
        [DataMember] public string ObjectSubType { get; set; }
        [DataMember] public SNMPVersion SNMPVersion { get; set; }
        [DataMember] public uint SNMPPort { get; set; }
        [DataMember] public bool SNMPV2Only { get; set; }
        [DataMember] public SnmpCredentials ReadOnlyCredentials { get; set; }

        /// <summary>The node's address parsed, or null when it is not an address.</summary>
        public IPAddress IPAddress
        {
            get
            {
                IPAddress address;
                return IPAddress.TryParse(IpAddress, out address) ? address : null;
            }
        }
    }
}
