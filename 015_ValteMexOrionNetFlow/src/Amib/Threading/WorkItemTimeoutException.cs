/*
 * Serializable exception for a work item that timed out; each of its four constructors passes its
 * arguments straight to ApplicationException, including the one used during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Amib.Threading
{
	[Serializable]
	public sealed class WorkItemTimeoutException : ApplicationException
	{
		public WorkItemTimeoutException()
		{}

		public WorkItemTimeoutException(string message) : base(message)
		{}

		public WorkItemTimeoutException(string message, Exception e) : base(message,e)
		{}

		public WorkItemTimeoutException(SerializationInfo si, StreamingContext sc) : base(si, sc)
		{}
	}
}
