namespace Amib.Threading.Internal
{
	/// <summary>
	/// A delegate called when a work item changes its state
	/// </summary>
	internal delegate void WorkItemStateCallback(WorkItem workItem);
}
