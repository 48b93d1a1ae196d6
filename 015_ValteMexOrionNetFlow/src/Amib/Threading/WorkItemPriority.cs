namespace Amib.Threading
{
	/// <summary>
	/// Defines the priority of a work item
	/// </summary>
	public enum WorkItemPriority
	{
		/// <summary>
		/// Values rise with priority, so comparisons can use the numeric order from Lowest 0 to
		/// Highest 4.
		/// </summary>
		Lowest = 0,
		BelowNormal = 1,
		Normal = 2,
		AboveNormal = 3,
		Highest = 4,
	}
}
