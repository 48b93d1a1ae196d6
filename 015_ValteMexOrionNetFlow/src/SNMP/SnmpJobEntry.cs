/*
 * Immutable description of one SNMP poll job: its GUID plus the node, engine and job type it
 * belongs to.
 */
using System;

namespace ValteMex.Orion.NetFlow.SNMP
{
    public class SnmpJobEntry
    {
        public Guid Guid { get; private set; }
        public int NodeId { get; private set; }
        public int EngineId { get; private set; }
        public int JobTypeId { get; private set; }

        public SnmpJobEntry(Guid guid, int nodeId, int engineId, int jobTypeId)
        {
            // Only the GUID is validated; any node, engine or job type value is accepted.
            if (guid == Guid.Empty)
            {
                throw new ArgumentException("Guid must not be empty.");
            }

            this.Guid = guid;
            this.NodeId = nodeId;
            this.JobTypeId = jobTypeId;
            this.EngineId = engineId;
        }
    
    }
}
