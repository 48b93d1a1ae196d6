namespace Amib.Threading.Internal
{
	/// <summary>
	/// An item that has a work item priority
	/// </summary>
	public interface IHasWorkItemPriority
	{
		/// <summary>
		/// Lets queues order mixed item kinds by one shared priority value.
		/// </summary>
		WorkItemPriority WorkItemPriority { get; }
	}
}
