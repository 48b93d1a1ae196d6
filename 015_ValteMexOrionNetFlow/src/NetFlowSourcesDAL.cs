using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The nodes with monitored flow sources and what is known of each.
    /// </summary>
    internal class NetFlowSourcesDAL
    {
        /// <summary>
        /// Per node ID: whether its sources are fully identified, use the platform's licence, are
        /// available for polling and support NBAR application tags, and the engine that polls it.
        /// </summary>
        public void GetAllMonitoredInterfaces(out IDictionary<int, bool> fullyIdentified, out IDictionary<int, bool> usesOrionLicense,
            out IDictionary<int, bool> availableForPolling, out IDictionary<int, bool> supportsNbarApplicationTags, out IDictionary<int, int> nodeIdsToEngineIds)
        {
            fullyIdentified = new Dictionary<int, bool>();
            usesOrionLicense = new Dictionary<int, bool>();
            availableForPolling = new Dictionary<int, bool>();
            supportsNbarApplicationTags = new Dictionary<int, bool>();
            nodeIdsToEngineIds = new Dictionary<int, int>();
            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_NetFlowSourcesGetMonitoredNodes"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    int nodeId = DatabaseFunctions.GetInt32(reader, "NodeID");
                    nodeIdsToEngineIds[nodeId] = DatabaseFunctions.GetInt32(reader, "EngineID");
                    fullyIdentified[nodeId] = DatabaseFunctions.GetBoolean(reader, "FullyIdentified");
                    usesOrionLicense[nodeId] = DatabaseFunctions.GetBoolean(reader, "UsesOrionLicense");
                    availableForPolling[nodeId] = DatabaseFunctions.GetBoolean(reader, "AvailableForPolling");
                    supportsNbarApplicationTags[nodeId] = DatabaseFunctions.GetBoolean(reader, "SupportsNbarApplicationTags");
                }
            }
        }
    }
}
