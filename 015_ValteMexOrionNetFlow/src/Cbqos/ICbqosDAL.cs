/*
 * Persistence contract for CBQoS: stores result batches, and records, removes and lists poll job
 * GUIDs per node and engine.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.NetFlow.DAL;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    interface ICbqosDAL
    {
        void CollectData(CbqosResult[] data);

        void StorePollJob(int nodeId, int engineId, Guid pollJobGuid);

        void RemovePollJob(int nodeId, int engineId);

        Dictionary<Guid, CBQoSDAL.PollerJob> GetAllPollJobs();
    }
}
