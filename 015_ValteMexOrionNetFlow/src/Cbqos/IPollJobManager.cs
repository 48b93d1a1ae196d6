using System;
using ValteMex.Orion.NetFlow.DAL;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    interface IPollJobManager
    {
        Guid AddPollJob(int nodeId);

        /// <param name="availability">Job tracks only availability</param>
        Guid AddPollJob(int nodeId, bool availability);

        void RemovePollJob(int nodeId);

        void RemovePollJob(Guid guid);

        void RemoveAllPollJobs();

        void UpdatePollJob(int nodeId);

        void UpdatePollJob(int nodeId, TimeSpan pollInterval);

        /// <remarks>Availability job is used for showing node up/down state it cannot be updated at the moment of editing the node. Changes will take effect after normal poll job is restarted.</remarks>
        void UpdateAvailabilityPollJob(int nodeId);

        void UpdateAllPollJobs();

        /// <summary>
        /// Finds the job even when it belongs to another engine.
        /// </summary>
        bool TryGetPollJobIndependentlyOnEngine(Guid guid, out CBQoSDAL.PollerJob pollerJob);

        /// <summary>
        /// Answers for this engine only; use it to avoid adding a second job for a node.
        /// </summary>
        bool ContainsPollJobForNode(int nodeId);
    }
}
