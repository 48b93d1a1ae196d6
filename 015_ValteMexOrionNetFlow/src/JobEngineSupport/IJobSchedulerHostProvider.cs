/*
 * Resolves a job GUID to its scheduler host and whether it is local.
 */
using System;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    public interface IJobSchedulerHostProvider
    {
        bool TryGetJobSchedulerHost(Guid jobGuid, out bool local, out string host);
    }
}
