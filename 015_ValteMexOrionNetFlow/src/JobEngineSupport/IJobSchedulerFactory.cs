/*
 * Supplies an RSA public key and creates job scheduler proxies.
 */
using System.Security.Cryptography;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    public interface IJobSchedulerFactory
    {
        RSA PublicKey { get; }

        IJobSchedulerProxy CreateProxy();
    }
}
