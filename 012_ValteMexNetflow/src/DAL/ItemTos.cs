/*
 * Holds one type-of-service entry as plain settable values: an ID, a name, a code point as text
 * and as a separate byte, and a dirty flag.
 */
using System;

namespace ValteMex.Netflow.DAL
{
	/// <summary>
	/// Summary description for ToS 
	/// </summary>
	public class ItemToS
	{
		private int tosId;
		private byte dscpInByte;
		/// <summary>
		/// No setter here updates this flag, so callers set IsDirty themselves.
		/// </summary>
		private bool isDirty;

		private string tosName = String.Empty;
		private string diffServCodePoint = String.Empty;

		public int ToSid
		{
			get { return tosId; }
			set { tosId = value; }
		}

		public String ToSName
		{
			get { return tosName; }
			set { tosName = value; }
		}

		public String DiffServCodePoint
		{
			get { return diffServCodePoint; }
			set { diffServCodePoint = value; }
		}

		public byte DSCPinByte
		{
			get { return dscpInByte; }
			set { dscpInByte = value; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}
	}
}
