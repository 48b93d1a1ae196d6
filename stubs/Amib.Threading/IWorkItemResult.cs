// Stand-in for Amib.Threading (SmartThreadPool): the result of a queued work item.
namespace Amib.Threading
{
    public interface IWorkItemResult : IWaitableResult
    {
        object State { get; }

        object Result { get; }

        /// <summary>The exception the work item threw, or null.</summary>
        object Exception { get; }
    }
}
