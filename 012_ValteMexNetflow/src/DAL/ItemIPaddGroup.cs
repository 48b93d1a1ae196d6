/*
 * Holds one IP address group as plain settable values: an ID, a name, start and end addresses kept
 * as strings, an enabled flag and a dirty flag.
 */
namespace ValteMex.Netflow.DAL
{
	/// <summary>
	/// Summary description for ItemIPAddGroup.
	/// </summary>
	public class ItemIPAddGroup
	{
		private int groupID;
		private bool enabled;
		/// <summary>
		/// Setting the other properties never changes this flag, so callers must set IsDirty
		/// themselves.
		/// </summary>
		private bool isDirty;

		/// <summary>
		/// Strings start empty, not null, so a new instance reads back empty text.
		/// </summary>
		private string ipRangeStart = string.Empty;
		private string ipRangeEnd = string.Empty;
		private string groupName = string.Empty;

		public int GroupID
		{
			get { return groupID; }
			set { groupID = value; }
		}

		public string IPRangeStart
		{
			get { return ipRangeStart; }
			set { ipRangeStart = value; }
		}

		public string IPRangeEnd
		{
			get { return ipRangeEnd; }
			set { ipRangeEnd = value; }
		}

		public string GroupName
		{
			get { return groupName; }
			set { groupName = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
	}
}
