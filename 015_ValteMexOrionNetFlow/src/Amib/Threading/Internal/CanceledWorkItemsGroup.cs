namespace Amib.Threading.Internal
{
	public class CanceledWorkItemsGroup
	{
		/// <summary>
		/// Shared by reference, so setting IsCanceled here affects every holder.
		/// </summary>
		public static readonly CanceledWorkItemsGroup NotCanceledWorkItemsGroup = new CanceledWorkItemsGroup();

		/// <summary>
		/// Indicate if the work items were canceled
		/// </summary>
		private bool _isCanceled = false;
		public bool IsCanceled
		{
			get { return _isCanceled; }
			set { _isCanceled = value; }
		}

	}
}
