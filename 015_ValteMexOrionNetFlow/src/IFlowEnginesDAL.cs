/*
 * Persistence contract for flow engines keyed by host name: registration with ports and
 * compression timeout, keep-alive, per-engine settings, choice of compression and main engine, and
 * ToS update times.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Netflow.Common;
using ValteMex.Orion.NetFlow.DAL;

namespace ValteMex.Orion.NetFlow
{
    public interface IFlowEnginesDAL
    {
        void UpdateKeepAlive(string hostName, int businessLayerPort);
        void InsertEngine(string hostName, string netFlowPort, int businessLayerPort, TimeSpan compressionEngineTimeout);
        Netflow.Common.ISettingsDictionary FindEngineSettings(string hostName);
        string GetCompressionEngine();
        string GetMainEngine();
        void SetCompressionEngine(string hostName);
        void UpdateLastToS();
        DateTime LastToSUpdate(string hostName);
    }
}
