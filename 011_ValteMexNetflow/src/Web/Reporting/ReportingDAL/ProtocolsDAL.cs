using System.Collections.Generic;

namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    /// <summary>Transport protocol names over the information service.</summary>
    public static class ProtocolsDAL
    {
        /// <summary>A protocol with no name reads "Protocol N".</summary>
        public static string GetProtocolName(int protocol)
        {
            var parameters = new Dictionary<string, object> { { "ProtocolID", protocol } };
            object name = SWISHelper.ExecuteScalar("SELECT ProtocolName FROM Orion.NetFlow.TransportProtocols WHERE ProtocolID=@ProtocolID", parameters);
            return name == null ? "Protocol " + protocol : (string)name;
        }
    }
}
