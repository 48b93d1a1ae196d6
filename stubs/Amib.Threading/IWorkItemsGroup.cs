// Stand-in for Amib.Threading (SmartThreadPool): a group of work items run with a bounded concurrency.
using System;

namespace Amib.Threading
{
    public interface IWorkItemsGroup
    {
        IWorkItemResult QueueWorkItem<T>(Action<T> action, T arg);

        IWorkItemResult QueueWorkItem<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2);
    }
}
