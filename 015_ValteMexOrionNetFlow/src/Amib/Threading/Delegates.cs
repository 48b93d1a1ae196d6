namespace Amib.Threading
{
	/// <summary>
	/// A delegate to call after the WorkItemCallback completed
	/// </summary>
	public delegate void PostExecuteWorkItemCallback(IWorkItemResult wir);

	/// <summary>
	/// A delegate to call after the typed work item completed
	/// </summary>
	public delegate void PostExecuteWorkItemCallback<TResult>(IWorkItemResult<TResult> wir);

	/// <summary>
	/// A delegate to call when a thread is created
	/// </summary>
	public delegate void ThreadInitializationHandler();

	/// <summary>
	/// A delegate to call when a thread is about to exit
	/// </summary>
	public delegate void ThreadTerminationHandler();

	/// <summary>
	/// A delegate that represents the method to run as the work item
	/// </summary>
	public delegate object WorkItemCallback(object state);

	/// <summary>
	/// A delegate to call when a work items group becomes idle
	/// </summary>
	public delegate void WorkItemsGroupIdleHandler(IWorkItemsGroup workItemsGroup);
}
