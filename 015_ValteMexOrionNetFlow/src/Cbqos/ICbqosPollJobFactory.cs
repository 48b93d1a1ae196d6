/*
 * Builds scheduled SNMP poll jobs for a node from a public RSA key, with a default or explicit
 * interval, or as an availability-only job. Each returns the looked-up node through an out
 * parameter.
 */
using System.Security.Cryptography;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal interface ICbqosPollJobFactory
    {
        ValteMex.JobEngine.ScheduledJob CreatePollJob(int nodeId, RSA publicKey, out ValteMex.Orion.Core.Common.Models.Node npmNode);

        ValteMex.JobEngine.ScheduledJob CreatePollJob(int nodeId, RSA publicKey, System.TimeSpan pollInterval, out ValteMex.Orion.Core.Common.Models.Node npmNode);

        ValteMex.JobEngine.ScheduledJob CreateAvailablityPollJob(int nodeId, RSA publicKey, out ValteMex.Orion.Core.Common.Models.Node npmNode);
    }
}
