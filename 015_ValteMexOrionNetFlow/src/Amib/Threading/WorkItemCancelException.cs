/*
 * Serializable exception for a cancelled work item; each of its four constructors passes its
 * arguments straight to ApplicationException, including the one used during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Amib.Threading
{
	[Serializable]
	public sealed class WorkItemCancelException : ApplicationException
	{
		public WorkItemCancelException()
		{}

		public WorkItemCancelException(string message) : base(message)
		{}

		public WorkItemCancelException(string message, Exception e ) : base (message, e)
		{}

		public WorkItemCancelException(SerializationInfo si, StreamingContext sc) : base (si, sc)
		{}
	}
}
