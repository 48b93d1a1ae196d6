// Stand-in for Amib.Threading (SmartThreadPool): the base of the work item results.
namespace Amib.Threading
{
    public interface IWaitableResult
    {
    }
}
