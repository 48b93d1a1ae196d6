/*
 * Reads the IDs of the enabled transport protocols into a dictionary whose keys serve as a set;
 * each value repeats its key.
 */
using System.Collections.Generic;
using System.Data;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    internal class MonitoredProtocolDAL : IMonitoredProtocolDAL
    {
        /// <summary>
        /// The enabled transport protocols, each ID mapped to itself.
        /// </summary>
        public Dictionary<byte, byte> EnumerateProtocol()
        {
            var protocols = new Dictionary<byte, byte>();
            using (var cmd = SqlHelper.GetTextCommand("SELECT ProtocolID FROM TransportProtocols WHERE Enabled = 1"))
            using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    byte protocol = DatabaseFunctions.GetByte(reader, 0);
                    // Indexer assignment, so a repeated ID overwrites rather than throwing as Add
                    // would.
                    protocols[protocol] = protocol;
                }
            }
            return protocols;
        }
    }
}
