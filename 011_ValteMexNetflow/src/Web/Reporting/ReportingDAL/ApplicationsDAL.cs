using System.Collections.Generic;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    /// <summary>Application names over the information service.</summary>
    public static class ApplicationsDAL
    {
        /// <summary>The name of the application "port[.T|.U]"; a port with no application reads "Port N".</summary>
        public static string GetApplicationName(string appID)
        {
            string port = appID.Split('.')[0];
            var parameters = new Dictionary<string, object> { { "Port", int.Parse(port) } };
            object name = SWISHelper.ExecuteScalar("SELECT TOP 1 ServiceName FROM Orion.NetFlow.ServicePorts WHERE Port=@Port", parameters);
            return name == null ? "Port " + port : (string)name;
        }
    }
}
