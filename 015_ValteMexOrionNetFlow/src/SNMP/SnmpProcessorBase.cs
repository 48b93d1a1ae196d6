using System;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.SNMP
{
    /// <summary>
    /// A kind of SNMP job of the SNMP poller (its ID is the job type): it says what to poll of a
    /// node, and it handles the results and the changes of the monitored nodes.
    /// </summary>
    internal abstract class SnmpProcessorBase
    {
        protected ISnmpPoller poller;

        public abstract int ProcessorID { get; }

        public abstract bool Enabled { get; }

        /// <summary>True when the processor makes its jobs again itself, so the poller does not at its start.</summary>
        public abstract bool ProcessorHandlesJobsRecreation { get; }

        public void SetOwner(ISnmpPoller owner)
        {
            poller = owner;
        }

        public abstract SnmpJobRequestDescription GetSnmpRequestDescriptionForNode(int nodeId);

        public abstract void JobResultsReceived(int nodeId, DateTime lastExecution, SnmpJobResults snmpResults);

        public abstract void JobCanceled(int nodeId, DateTime lastExecution);

        public abstract void JobFailed(int nodeId, DateTime lastExecution, string errorMessage);

        public abstract void NodeChangedOrAdded(int nodeId);

        public abstract void NodeRemoved(int nodeId);
    }
}
