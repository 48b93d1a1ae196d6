// Stand-in for the platform's SNMP job builder (job engine v2 SNMP jobs; the maker's platform, not available): the
// job description the job engine runs against a node.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Security;
using ValteMex.JobEngine.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Jobs2
{
    public static class SnmpJobHelper
    {
        public const string SnmpJobTypeName = "ValteMex.Orion.Core.Jobs2.SnmpJob";

        public static JobDescription CreateSnmpJob(List<SnmpRequest> requests, Node node, string legacyEngine, RSA publicKey)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            var configuration = new SnmpJobConfiguration
            {
                IpAddress = node.IpAddress,
                Port = node.SNMPPort,
                Version = node.SNMPVersion,
                Requests = requests
            };
            SnmpCredentials credentials = node.ReadOnlyCredentials ?? new SnmpCredentials();
            string secret = node.SNMPVersion == SNMPVersion.SNMP3 ? credentials.SNMPv3AuthPassword : credentials.CommunityString;
            var job = new JobDescription
            {
                TypeName = SnmpJobTypeName,
                JobDetailConfiguration = SerializationHelper<SnmpJobConfiguration>.ToXmlString(configuration),
                TargetNode = new HostAddress(node.IpAddress, AddressType.IPV4),
                LegacyEngine = legacyEngine
            };
            job.Credential = new Credential(new UserNamePasswordCredential(credentials.SNMPv3UserName ?? string.Empty, secret ?? string.Empty), publicKey);
            return job;
        }
    }
}
