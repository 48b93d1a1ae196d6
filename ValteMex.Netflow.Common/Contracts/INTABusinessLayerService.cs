/*
 * WCF contract with four operations: licence details, updating or deleting a server's collector
 * service, and resetting an account's unknown-traffic notifications.
 */
using System.ServiceModel;

namespace ValteMex.Netflow.Contracts
{
    /// <summary>
    /// The collector's business-layer service, as the web site calls it.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.valtemex.com/2009/netflow")]
    public interface INTABusinessLayerService
    {
        /// <summary>
        /// ServiceKnownType lets the serializer send a LicenseInfo where only ILicenseInfo is
        /// declared.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(LicenseInfo))]
        ILicenseInfo GetLicenseInfo();

        [OperationContract]
        void UpdatedCollectorService(string serverName, string port);

        [OperationContract]
        void DeleteCollectorService(string serverName);

        [OperationContract]
        void ResetUnknownTrafficNotifications(string accountId);
    }
}
