namespace ValteMex.Orion.NetFlow
{
	/// <summary>
	/// Package class for license info
	/// </summary>
	internal class Package
	{
		private short m_daysLeft;
		private bool m_tempKey;
		private int m_elementsSupported;
		private string m_packageID;
		private bool m_licensed;
		private bool m_unbound;

		#region Constructors

		/// <summary>
		/// An empty, unlicensed package with no ID and no elements. DaysLeft starts at -1 rather
		/// than zero.
		/// </summary>
		internal Package()
		{
			this.m_daysLeft = -1;
			this.m_tempKey = false;
			this.m_elementsSupported = 0;
			this.m_packageID = string.Empty;
			this.m_licensed = false;
			this.m_unbound = false;
		}

		/// <summary>
		/// The argument order differs from the field order: unbound comes before tempKey, and
		/// daysLeft is last. Positional callers must match this order, because the three bools are
		/// easy to swap silently.
		/// </summary>
		internal Package(string packageID, int elementsSupported, bool licensed, bool unbound, bool tempKey, short daysLeft)
		{
			this.m_packageID = packageID;
			this.m_elementsSupported = elementsSupported;
			this.m_licensed = licensed;
			this.m_tempKey = tempKey;
			this.m_daysLeft = daysLeft;
			this.m_unbound = unbound;
		}

		#endregion

		#region Properties

		/// <summary>
		/// How many Days are Left
		/// </summary>
		internal short DaysLeft
		{
			get { return m_daysLeft; }
			set { m_daysLeft = value; }
		}

		/// <summary>
		/// Is this a Temporary Key
		/// </summary>
		internal bool TempKey
		{
			get { return m_tempKey; }
			set { m_tempKey = value; }
		}

		/// <summary>
		/// How many Elements are Supported
		/// </summary>
		internal int ElementsSupported
		{
			get { return m_elementsSupported; }
			set { m_elementsSupported = value; }
		}

		/// <summary>
		/// What is the Package ID
		/// </summary>
		internal string PackageID
		{
			get { return m_packageID; }
			set { m_packageID = value; }
		}

		/// <summary>
		/// Is this Package Licensed
		/// </summary>
		internal bool Licensed
		{
			get { return m_licensed; }
			set { m_licensed = value; }
		}

		/// <summary>
		/// Is this an Unbound License
		/// </summary>
		internal bool Unbound
		{
			get { return m_unbound; }
			set { m_unbound = value; }
		}

		#endregion
	}
}
