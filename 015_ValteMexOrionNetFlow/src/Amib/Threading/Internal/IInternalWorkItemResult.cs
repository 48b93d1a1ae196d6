/*
 * These are internal events fired when a work item starts and when it completes.
 */
namespace Amib.Threading.Internal
{
	internal interface IInternalWorkItemResult
	{
		event WorkItemStateCallback OnWorkItemStarted;
		event WorkItemStateCallback OnWorkItemCompleted;
	}
}
