namespace ValteMex.Netflow.Common
{
    /// <summary>
    /// The flow collector services registered for the servers of the installation.
    /// </summary>
    public interface ICollectorServicesDAL
    {
        void UpdatedCollectorService(string serverName, string port);
        void DeleteCollectorService(string serverName);
    }
}
