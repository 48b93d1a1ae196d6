/*
 * Declares data access for flow engines, each identified by host name. It covers registering an
 * engine with its ports and compression timeout, refreshing its keep-alive, reading its settings,
 * and getting or setting the compression engine.
 */
using System;
using ValteMex.Netflow.Common;

namespace ValteMex.Orion.NetFlow
{
    public interface IFlowEnginesDAL
    {
        void UpdateKeepAlive(string hostName, int businessLayerPort);

        void InsertEngine(string hostName, string netFlowPort, int businessLayerPort, TimeSpan compressionEngineTimeout);

        ISettingsDictionary FindEngineSettings(string hostName);

        string GetCompressionEngine();

        string GetMainEngine();

        void SetCompressionEngine(string hostName);

        void UpdateLastToS();

        DateTime LastToSUpdate(string hostName);
    }
}
