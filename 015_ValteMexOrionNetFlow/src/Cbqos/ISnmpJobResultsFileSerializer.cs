/*
 * Writes SNMP job results with their job GUID to files, optionally time-stamped, then lists and
 * reads them back. Deserialize reports success as a bool.
 */
using System;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.JobEngineSupport;


namespace ValteMex.Orion.NetFlow.Cbqos
{
    public interface ISnmpJobResultsFileSerializer
    {
        void Serialize(SnmpJobResults jobResults, Guid jobGuid, bool withTimeStamp);
        string[] GetFileList();
        bool Deserialize(string filename, out SnmpJobResults jobResults, out Guid jobGuid);
    }
}
