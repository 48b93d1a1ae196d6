namespace Amib.Threading.Internal
{
	/// <summary>
	/// Maps a waitable wrapper back to the work item result it stands for.
	/// </summary>
	internal interface IInternalWaitableResult
	{
		/// <summary>
		/// Returns the underlying work item result
		/// </summary>
		IWorkItemResult GetWorkItemResult();
	}
}
