using System;
using System.Runtime.Serialization;

namespace Amib.Threading
{
	/// <summary>
	/// Represents an exception to throw when trying to access wrong result
	/// </summary>
	/// <remarks>
	/// When canceling it using CancelWaitHandle then Result may not be valid.
	/// When getting an exception, and then trying to get the Result
	/// </remarks>
	[Serializable]
	public sealed class WorkItemResultException : ApplicationException
	{
		public WorkItemResultException()
		{}

		public WorkItemResultException(string message) : base(message)
		{}

		public WorkItemResultException(string message, Exception e) : base(message, e)
		{}

		/// <summary>
		/// The serialization constructor lets this sealed exception be rebuilt when it is
		/// deserialized, for example across an AppDomain boundary.
		/// </summary>
		public WorkItemResultException(SerializationInfo si, StreamingContext sc) : base(si, sc)
		{}
	}
}
