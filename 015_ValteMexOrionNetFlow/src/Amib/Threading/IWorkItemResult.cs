using System;
using System.Threading;

namespace Amib.Threading
{
	/// <summary>
	/// Interface for getting the result of the work item
	/// </summary>
	public interface IWorkItemResult<TResult> : IWaitableResult
	{
		/// <summary>
		/// Returns the result of the work item.
		/// </summary>
		/// <returns>The result of the work item.</returns>
		/// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the work item failed then WorkItemResultException will be thrown.
		/// </remarks>
		TResult GetResult();

		/// <summary>
		/// Returns the result of the work item.
		/// </summary>
		/// <param name="millisecondsTimeout">Timeout in milliseconds, or -1 for no timeout.</param>
		/// <param name="exitContext">
		/// true to exit the current context and enter the synchronization domain 
		/// for the context (if in a synchronized context) before doing the wait;
		/// otherwise, false.
		/// </param>
		/// <returns>The result of the work item.</returns>
		/// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the work item failed then WorkItemResultException will be thrown.
		/// If the timeout expires then a WorkItemTimeoutException will be thrown.
		/// </remarks>
		TResult GetResult(
			int millisecondsTimeout,
			bool exitContext);


		/// <summary>
		/// Returns the result of the work item.
		/// </summary>
		/// <param name="timeout">Timeout. (TimeSpan.FromMilliseconds(-1) for no timeout)</param>
		/// <param name="exitContext">
		/// true to exit the current context and enter the synchronization domain 
		/// for the context (if in a synchronized context) before doing the wait;
		/// otherwise, false.
		/// </param>
		/// <returns>The result of the work item.</returns>
		/// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the work item failed then WorkItemResultException will be thrown.
		/// If the timeout expires then a WorkItemTimeoutException will be thrown.
		/// </remarks>
		TResult GetResult(
			TimeSpan timeout,
			bool exitContext);


		/// <summary>
		/// Returns the result of the work item.
		/// </summary>
		/// <param name="millisecondsTimeout">Timeout in milliseconds, or -1 for no timeout.</param>
		/// <param name="exitContext">
		/// true to exit the current context and enter the synchronization domain 
		/// for the context (if in a synchronized context) before doing the wait;
		/// otherwise, false
		/// </param>
		/// <param name="cancelWaitHandle">A cancel wait handle to interrupt the blocking if it is still in the queue</param>
		/// <returns>The result of the work item.</returns>
		/// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the work item failed then WorkItemResultException will be thrown.
		/// If the timeout expires then a WorkItemTimeoutException will be thrown.
		/// </remarks>
		TResult GetResult(
			int millisecondsTimeout,
			bool exitContext,
			WaitHandle cancelWaitHandle);


		/// <summary>
		/// Returns the result of the work item.
		/// </summary>
		/// <param name="timeout">Timeout (TimeSpan.FromMilliseconds(-1) for no timeout)</param>
		/// <param name="exitContext">
		/// true to exit the current context and enter the synchronization domain 
		/// for the context (if in a synchronized context) before doing the wait;
		/// otherwise, false.
		/// </param>
		/// <param name="cancelWaitHandle">A cancel wait handle to interrupt the blocking if it is still in the queue</param>
		/// <returns>The result of the work item.</returns>
		/// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the work item failed then WorkItemResultException will be thrown.
		/// If the timeout expires then a WorkItemTimeoutException will be thrown.
		/// </remarks>
		TResult GetResult(
			TimeSpan timeout,
			bool exitContext,
			WaitHandle cancelWaitHandle);


		/// <summary>
		/// Returns the result of the work item.
		/// </summary>
		/// <param name="e">
		/// An exception reference in which to save an exception
		/// object in case that the work item has failed.
		/// If there is no exception it will be null.
		/// </param>
		/// <returns>The result of the work item.</returns>
		/// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// </remarks>
		TResult GetResult(out Exception e);

        /// <summary>
        /// Returns the result of the work item.
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout in milliseconds, or -1 for no timeout.</param>
        /// <param name="exitContext">
        /// true to exit the current context and enter the synchronization domain 
        /// for the context (if in a synchronized context) before doing the wait;
        /// otherwise, false.
        /// </param>
        /// <param name="e">
        /// An exception reference in which to save an exception
        /// object in case that the work item has failed.
        /// If there is no exception it will be null.
        /// </param>
        /// <returns>The result of the work item.</returns>
        /// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the timeout expires then a WorkItemTimeoutException will be thrown.
		/// </remarks>
        TResult GetResult(
			int millisecondsTimeout,
			bool exitContext,
			out Exception e);

        /// <summary>
        /// Returns the result of the work item.
        /// </summary>
        /// <param name="timeout">Timeout (TimeSpan.FromMilliseconds(-1) for no timeout)</param>
        /// <param name="exitContext">
        /// true to exit the current context and enter the synchronization domain 
        /// for the context (if in a synchronized context) before doing the wait;
        /// otherwise, false.
        /// </param>
        /// <param name="e">
        /// An exception reference in which to save an exception
        /// object in case that the work item has failed.
        /// If there is no exception it will be null.
        /// </param>
        /// <returns>The result of the work item.</returns>
        /// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the timeout expires then a WorkItemTimeoutException will be thrown.
		/// </remarks>
 		TResult GetResult(
			TimeSpan timeout,
			bool exitContext,
			out Exception e);

        /// <summary>
        /// Returns the result of the work item.
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout in milliseconds, or -1 for no timeout.</param>
        /// <param name="exitContext">
        /// true to exit the current context and enter the synchronization domain 
        /// for the context (if in a synchronized context) before doing the wait;
        /// otherwise, false
        /// </param>
        /// <param name="cancelWaitHandle">A cancel wait handle to interrupt the blocking if it is still in the queue</param>
        /// <param name="e">
        /// An exception reference in which to save an exception
        /// object in case that the work item has failed.
        /// If there is no exception it will be null.
        /// </param>
        /// <returns>The result of the work item.</returns>
        /// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the timeout expires then a WorkItemTimeoutException will be thrown.
		/// </remarks>
		TResult GetResult(
			int millisecondsTimeout,
			bool exitContext,
			WaitHandle cancelWaitHandle,
			out Exception e);

        /// <summary>
        /// Returns the result of the work item.
        /// </summary>
        /// <param name="timeout">Timeout (TimeSpan.FromMilliseconds(-1) for no timeout)</param>
        /// <param name="exitContext">
        /// true to exit the current context and enter the synchronization domain 
        /// for the context (if in a synchronized context) before doing the wait;
        /// otherwise, false.
        /// </param>
        /// <param name="cancelWaitHandle">A cancel wait handle to interrupt the blocking if it is still in the queue</param>
        /// <param name="e">
        /// An exception reference in which to save an exception
        /// object in case that the work item has failed.
        /// If there is no exception it will be null.
        /// </param>
        /// <returns>The result of the work item.</returns>
        /// <remarks>
		/// If the work item didn't complete yet, the caller will wait until
		/// it completes and then return the result.
		/// If the work item cancelled then WorkItemCancelException will be thrown.
		/// If the timeout expires then a WorkItemTimeoutException will be thrown.
		/// </remarks>
		TResult GetResult(
			TimeSpan timeout,
			bool exitContext,
			WaitHandle cancelWaitHandle,
			out Exception e);

		/// <summary>
		/// Gets an indication whether the asynchronous operation has completed.
		/// </summary>
		bool IsCompleted { get; }

		/// <summary>
		/// Gets an indication whether the asynchronous operation has been canceled.
		/// </summary>
		bool IsCanceled { get; }

		/// <summary>
		/// Gets the user-defined object that contains context data
		/// for the work item method.
		/// </summary>
		object State { get; }

		/// <summary>
		/// Cancel the work item execution.
		/// If the work item is in the queue then it won't execute
		/// If it is completed then it will remain completed
		/// Cancelling a work item can still leave executing child work items.
		/// </summary>
		/// <returns>Returns true on success or false if the work item is already running</returns>
		bool Cancel();


		/// <summary>
		/// Cancel the work item execution.
		/// If the work item is in the queue then it won't execute
		/// If it is completed then it will remain completed
		/// Cancelling a work item can still leave executing child work items.
		/// </summary>
        /// <param name="abortExecution">When true send ThreadAbortException to the thread 
		/// that is running the it. (Just like Thread.Abort())</param>
		/// <returns>Returns true on success or false if the work item is already running or completed</returns>
		bool Cancel(bool abortExecution);

		/// <summary>
		/// Get the work item's priority
		/// </summary>
		WorkItemPriority WorkItemPriority { get; }

        /// <summary>
        /// Gets the result of the work item.
        /// </summary>
        TResult Result { get; }

        /// <summary>
        /// A reference to an exception if the work item processing threw an exception.
        /// </summary>
        object Exception { get; }
	}
}
