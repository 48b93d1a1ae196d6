using System.Security.Cryptography;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    public abstract class JobSchedulerFactoryBase : IJobSchedulerFactory
    {
        /// <summary>
        /// Static, so one key is shared by every factory instance and subclass once loaded.
        /// </summary>
        private static RSA _publicKey;

        /// <summary>
        /// Abstract method. Creates proxy which is then used for queuing jobs to server.
        /// </summary>
        public abstract IJobSchedulerProxy CreateProxy();

        /// <summary>
        /// RSA instance
        /// </summary>
        public RSA PublicKey
        {
            get
            {
                // Lazily fetched from the scheduler on first use; without a lock, concurrent first
                // calls may each fetch and the last one kept wins.
                if (_publicKey == null)
                {
                    string xml;
                    using (IJobSchedulerProxy proxy = CreateProxy())
                    {
                        xml = proxy.GetPublicKey();
                    }

                    var rsa = new RSACryptoServiceProvider();
                    rsa.FromXmlString(xml);
                    _publicKey = rsa;
                }
                return _publicKey;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected JobSchedulerFactoryBase()
        {
        }
    }
}
