/*
 * Thread pool contract over Amib.Threading. It offers shutdown with an optional forced abort and a
 * timeout given either as a TimeSpan or in milliseconds. It also creates work item groups capped
 * at a concurrency level, and exposes min and max thread limits plus active and in-use counts.
 */
using System;
using Amib.Threading;
using ValteMex.Netflow.Common;
using IWorkItemsGroup = Amib.Threading.IWorkItemsGroup;
using WIGStartInfo = Amib.Threading.WIGStartInfo;

namespace ValteMex.Orion.NetFlow.Interfaces
{
    public interface ISmartThreadPool
    {
        void Shutdown();
        void Shutdown(bool forceAbort, TimeSpan timeout);
        void Shutdown(bool forceAbort, int millisecondsTimeout);

        IWorkItemsGroup CreateWorkItemsGroup(int concurrency);
        IWorkItemsGroup CreateWorkItemsGroup(int concurrency, WIGStartInfo wigStartInfo);

        int MinThreads { get; set; }
        int MaxThreads { get; set; }
        int ActiveThreads { get; }
        int InUseThreads { get; }
    }
}
