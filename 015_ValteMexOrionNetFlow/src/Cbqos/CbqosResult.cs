/*
 * Holds one snapshot of CBQoS tables polled from a node: the node ID, the time it was received and
 * five lists (service policies, objects, policy-map config, class-map config and class-map stats),
 * all set once in the constructor. IsEmpty looks only at the objects table, while IsValid needs
 * all five lists to be non-null, so a result can be valid and still empty.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosResult
    {
        private readonly int _nodeId;
        private readonly DateTime _receivedTime;
        private readonly List<CbqosServicePolicy> _servicePolicyTable;
        private readonly List<CbqosObjects> _objectsTable;
        private readonly List<CbqosPolicyMapConfig> _policyMapConfigTable;
        private readonly List<CbqosClassMapConfig> _classMapConfigTable;
        private readonly List<CbqosClassMapStat> _classMapStatsTable;

        public CbqosResult(int nodeId, DateTime receivedTime, List<CbqosServicePolicy> servicePolicyTable,
            List<CbqosObjects> objectsTable, List<CbqosPolicyMapConfig> policyMapConfigTable,
            List<CbqosClassMapConfig> classMapConfigTable, List<CbqosClassMapStat> classMapStatsTable)
        {
            _nodeId = nodeId;
            _receivedTime = receivedTime;

            // The lists are stored by reference, not copied, and handed out as IList, so callers
            // can still change their contents.
            _servicePolicyTable = servicePolicyTable;
            _objectsTable = objectsTable;
            _policyMapConfigTable = policyMapConfigTable;
            _classMapConfigTable = classMapConfigTable;
            _classMapStatsTable = classMapStatsTable;
        }

        public int NodeId
        {
            get { return _nodeId; }
        }

        public DateTime ReceivedTime
        {
            get { return _receivedTime; }
        }

        public bool IsEmpty
        {
            // A null objects table counts as empty, so this property never throws; the other four
            // tables are not looked at.
            get { return _objectsTable == null  || _objectsTable.Count == 0; }
        }

        public bool IsValid
        {
            get
            {
                // One null table is enough to make the result invalid, even when the objects table
                // has rows.
                return _servicePolicyTable != null
                       && _objectsTable != null
                       && _policyMapConfigTable != null
                       && _classMapConfigTable != null
                       && _classMapStatsTable != null;
            }
        }

        public IList<CbqosServicePolicy> ServicePolicyTable
        {
            get { return _servicePolicyTable; }
        }

        public IList<CbqosObjects> ObjectsTable
        {
            get { return _objectsTable; }
        }

        public IList<CbqosPolicyMapConfig> PolicyMapConfigTable
        {
            get { return _policyMapConfigTable; }
        }

        public IList<CbqosClassMapConfig> ClassMapConfigTable
        {
            get { return _classMapConfigTable; }
        }

        public IList<CbqosClassMapStat> ClassMapStatsTable
        {
            get { return _classMapStatsTable; }
        }
    }
}
