/*
 * Declares reading collector servers as a DataTable, setting a server's port, and deleting a
 * server by name.
 */
using System.Data;

namespace ValteMex.Netflow.Web.DALInterfaces
{
    public interface INetflowCollectorServicesDAL
    {
        DataTable GetCollectorServers();
        void SetCollectorServerPort(string serverName, string port);
        void DeleteCollectorServer(string serverName);
    }
}
