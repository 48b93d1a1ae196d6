/*
 * Schedules one-time jobs with a job scheduler service and routes their completion notifications
 * to caller callbacks. It also counts the jobs still outstanding, so a caller can block until they
 * finish. InvokeJob subscribes a per-job HandlerStub to the static events of
 * JobInvokerEventsService for the result type, adds the job, and stores an unregister action keyed
 * by the job id. Whichever of a result, failure, cancelation or RemoveJob first removes that key
 * unsubscribes the stub and decrements the count, which wakes WaitForResults. An exception
 * returned by a callback is stored and rethrown by WaitForResults. Dispose unregisters and removes
 * every job still registered.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;

using ValteMex.JobEngine;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
	public class JobInvoker : IDisposable
	{
		#region Internal Data Members

		private static readonly Log log;

		// Registered event handlers.
		private readonly Dictionary<Guid, Action> eventHandlers = new Dictionary<Guid, Action>();
		
		// Open one-time jobs synchronization
		private readonly object pendingJobSyncRoot = new object();
		/// <summary>
		/// Counts invoked jobs whose outcome has not yet been claimed; it is read and written only
		/// under pendingJobSyncRoot.
		/// </summary>
		private int pendingJobCount;
		/// <summary>
		/// Holds the latest exception returned by a callback; once set it stays set, so every later
		/// WaitForResults call rethrows it.
		/// </summary>
		private Exception pendingException;

		#endregion

		#region Interface

		/// <summary>
		/// Default maximal duration of wait for results.
		/// </summary>
		public static TimeSpan DefaultWaitTimeout { get; set; }

		/// <summary>
		/// Static constructor.
		/// </summary>
		static JobInvoker()
		{
			log = new Log("JobEngine.Invoker");

			// The timeout is static and settable, so changing it affects the parameterless
			// WaitForResults of every invoker.
			DefaultWaitTimeout = TimeSpan.FromMinutes(6.0);
		}

		/// <summary>
		/// Invokes a one-time job.
		/// </summary>
		public void InvokeJob<TKey, TJobResults>(
			TKey key,
			JobDescription jobDescription,
			string streamName,
			Func<TKey, TJobResults, Exception> resultsHandler)
		{
			// This overload discards the job id, so the caller cannot call RemoveJob later;
			// failures and cancelations are only logged.
			InvokeJob(key, jobDescription, streamName, resultsHandler, null, null);
		}

		/// <summary>
		/// Invokes a one-time job.
		/// </summary>
		public Guid InvokeJob<TKey, TJobResults>(
			TKey key,
			JobDescription jobDescription,
			string streamName,
			Func<TKey, TJobResults, Exception> resultsHandler,
			Func<TKey, string, Exception> failureHandler,
			Func<TKey, Exception> cancelationHandler)
		{
			if (jobDescription == null)
			{
				throw new ArgumentNullException("jobDescription");
			}

			var scheduledJob = new ScheduledJob
			{
				Job = jobDescription,
				NotificationAddress = JobInvokerEventsService<TJobResults>.EndpointAddress,
				State = string.Empty
			};

			// The proxy is needed only to add the job and is disposed once scheduling returns.
			using (var schedulerProxy = ServiceLocator.GetService<IJobSchedulerFactory>().CreateProxy())
			{
				Action unregisterEventHandlers = null;
				HandlerStub<TKey, TJobResults> handlerStub;

				handlerStub = new HandlerStub<TKey, TJobResults>(
					this,
					key,
					streamName,
					resultsHandler,
					failureHandler,
					cancelationHandler);

				// Sync with the events service for handling incoming notifications.
				lock (handlerStub.SyncRoot)
				{
					// Schedule the job.
					lock (eventHandlers)
					{
						// Handlers are subscribed before AddJob, so a notification that arrives at
						// once is not missed. The held stub lock makes such a handler wait until
						// AssignJobId sets the id; otherwise it would compare against an empty
						// Guid and drop the event. Because the events are static per result type,
						// every stub of that type sees every notification and filters by job id.
						JobInvokerEventsService<TJobResults>.ResultsReceived += handlerStub.JobInvokerEventsService_ResultsReceived;
						JobInvokerEventsService<TJobResults>.FailureReceived += handlerStub.JobInvokerEventsService_FailureReceived;
						JobInvokerEventsService<TJobResults>.CancelationReceived += handlerStub.JobInvokerEventsService_CancelationReceived;

						var jobId = schedulerProxy.AddJob(scheduledJob);
						handlerStub.AssignJobId(jobId);
						// The map entry must exist before the locks are released, because each
						// handler and RemoveJob claim a job by removing this entry.
						eventHandlers.Add(jobId, (unregisterEventHandlers ?? (unregisterEventHandlers = delegate { UnregisterEventHandlers(handlerStub); })));
						// The count rises while both locks are still held, so a handler for this
						// job cannot decrement before the increment.
						IncreasePendingJobCount();
						return jobId;
					}
				}
			}
		}

		/// <summary>
		/// Removes an invoked job.
		/// </summary>
		public bool RemoveJob(Guid jobId)
		{
			lock (eventHandlers)
			{
				Action unregisterEventHandlers;

				// Removing the entry claims the job; if a handler already claimed it, the method
				// returns false and changes nothing.
				if (eventHandlers.TryGetValue(jobId, out unregisterEventHandlers) && eventHandlers.Remove(jobId))
				{
					try
					{
						using (var schedulerProxy = ServiceLocator.GetService<IJobSchedulerFactory>().CreateProxy())
						{
							schedulerProxy.RemoveJob(jobId);
						}
					}
					catch (Exception exception)
					{
						log.Warn("Invoked job removal failed.", exception);
					}
					finally
					{
						// This runs in finally, so the stub is unsubscribed and the count
						// decremented even when scheduler removal fails (that failure is only
						// logged). Passing null records no exception.
						unregisterEventHandlers();
						this.DecreasePendingJobCount(null);
					}

					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets the number of one-time jobs in progress.
		/// </summary>
		public int PendingJobCount
		{
			get
			{
				lock (pendingJobSyncRoot)
				{
					return pendingJobCount;
				}
			}
		}

		/// <summary>
		/// Waits for open one-time jobs to finish with the default limit.
		/// </summary>
		public int WaitForResults()
		{
			return WaitForResults(DefaultWaitTimeout);
		}

		/// <summary>
		/// Waits for open one-time jobs to finish with the given limit.
		/// </summary>
		public int WaitForResults(TimeSpan timeout)
		{
			lock (pendingJobSyncRoot)
			{
				if (pendingException != null)
				{
					throw pendingException;
				}

				// Waits for a single pulse of at most one timeout and returns what is still
				// pending. Pulses come only when the count reaches zero or an exception is stored.
				// For example, with 3 jobs of which one finishes, this waits the full timeout and
				// returns 2.
				if (pendingJobCount > 0)
				{
					Monitor.Wait(pendingJobSyncRoot, timeout);
					if (pendingException != null)
					{
						throw pendingException;
					}
				}

				return pendingJobCount;
			}
		}

		/// <summary>
		/// Disposes the object.
		/// </summary>
		public void Dispose()
		{
			// The proxy is created lazily on the first registered job and reused for every
			// removal. A failure to unregister or remove one job is logged and does not stop the
			// loop.
			IJobSchedulerProxy schedulerProxy = null;

			try
			{
				// Sync with the job engine.
				lock (eventHandlers)
				{
					// Clean event listeners.
					foreach (var eventHandler in this.eventHandlers)
					{
						try
						{
							eventHandler.Value();
						}
						catch (Exception exception)
						{
							log.Warn("Invoked job listeners unregistration failed.", exception);
						}

						try
						{
							if (schedulerProxy == null)
							{
								schedulerProxy = ServiceLocator.GetService<IJobSchedulerFactory>().CreateProxy();
							}
							schedulerProxy.RemoveJob(eventHandler.Key);
						}
						catch (Exception exception)
						{
							log.Warn("Invoked job removal failed.", exception);
						}
					}
				}
			}
			finally
			{
				if (schedulerProxy != null)
				{
					schedulerProxy.Dispose();
				}
			}
		}

		#endregion
		#region Implementation

		/// <summary>
		/// Must receive the same stub instance that was subscribed, because removing delegates from
		/// an event matches on target and method.
		/// </summary>
		private void UnregisterEventHandlers<TKey, TJobResults>(HandlerStub<TKey, TJobResults> handlerStub)
		{
			JobInvokerEventsService<TJobResults>.ResultsReceived -= handlerStub.JobInvokerEventsService_ResultsReceived;
			JobInvokerEventsService<TJobResults>.FailureReceived -= handlerStub.JobInvokerEventsService_FailureReceived;
			JobInvokerEventsService<TJobResults>.CancelationReceived -= handlerStub.JobInvokerEventsService_CancelationReceived;
		}

		private void IncreasePendingJobCount()
		{
			lock (this.pendingJobSyncRoot)
			{
				var newPendingJobCount = this.pendingJobCount + 1;
				// At int.MaxValue the sum wraps to a negative number, so this check throws instead
				// of storing a negative count.
				if (newPendingJobCount > 0)
				{
					this.pendingJobCount = newPendingJobCount;
				}
				else
				{
					log.Error("Too many one-time jobs per invoker.");
					throw new InvalidOperationException("Too many one-time jobs per invoker.");
				}

				if (this.pendingJobCount == 0)
				{
					Monitor.PulseAll(this.pendingJobSyncRoot);
				}
			}
		}

		private void DecreasePendingJobCount(Exception exception)
		{
			lock (this.pendingJobSyncRoot)
			{
				// The count never goes below zero; a decrement with nothing pending is logged and
				// ignored.
				if (this.pendingJobCount > 0)
				{
					this.pendingJobCount--;
				}
				else
				{
					log.Warn("Job count out of sync.");
				}

				// A stored exception wakes waiters at once, without waiting for the other jobs to
				// finish.
				if (exception != null)
				{
					this.pendingException = exception;
					Monitor.PulseAll(this.pendingJobSyncRoot);
				}
				else if (this.pendingJobCount == 0)
				{
					Monitor.PulseAll(this.pendingJobSyncRoot);
				}
			}
		}

		// Responds to a job result delivery.
		private class HandlerStub<TKey, TJobResults>
		{
			private readonly JobInvoker owner;
			private readonly TKey key;
			private readonly string streamName;
			private readonly Func<TKey, TJobResults, Exception> resultsHandler;
			private readonly Func<TKey, string, Exception> failureHandler;
			private readonly Func<TKey, Exception> cancelationHandler;
			private readonly object _syncRoot = new object();

			/// <summary>
			/// This is Guid.Empty until AssignJobId runs under SyncRoot in InvokeJob.
			/// </summary>
			private Guid jobId;

			public HandlerStub(
				JobInvoker owner,
				TKey key,
				string streamName,
				Func<TKey, TJobResults, Exception> resultsHandler,
				Func<TKey, string, Exception> failureHandler,
				Func<TKey, Exception> cancelationHandler)
			{
				this.owner = owner;
				this.key = key;
				this.streamName = streamName;
				this.resultsHandler = resultsHandler;
				this.failureHandler = failureHandler;
				this.cancelationHandler = cancelationHandler;
			}

			public object SyncRoot
			{
				get { return this._syncRoot; }
			}

			public void AssignJobId(Guid jobId)
			{
				this.jobId = jobId;
			}

			public void JobInvokerEventsService_ResultsReceived(Guid jobId, Func<string, TJobResults> jobResultProvider)
			{
				// The stub lock is taken before the map lock, the same order InvokeJob uses, so
				// the claim cannot interleave with scheduling.
				lock (this.SyncRoot)
				{
					if (jobId != this.jobId)
					{
						return;
					}

					lock (this.owner.eventHandlers)
					{
						if (!this.owner.eventHandlers.Remove(jobId))
						{
							return;
						}

						this.owner.UnregisterEventHandlers(this);
					}
				}

				Exception handlerException;

				// The callback and the stream read run after both locks are released. If either
				// throws, the exception is logged and swallowed; only an exception returned by the
				// callback reaches WaitForResults.
				try
				{
					if (this.resultsHandler != null)
					{
						handlerException = this.resultsHandler(this.key, jobResultProvider(this.streamName));
					}
					else
					{
						JobInvoker.log.InfoFormat(
							"Job results received but not handled. [ResultsType={0}]",
							typeof(TJobResults));
						handlerException = null;
					}
				}
				catch (Exception exception)
				{
					JobInvoker.log.Error("Unhandled exception in a job results handler.", exception);
					handlerException = null;
				}

				this.owner.DecreasePendingJobCount(handlerException);
			}

			public void JobInvokerEventsService_FailureReceived(Guid jobId, string errorMessage)
			{
				// Same claim-then-handle sequence as results: ignore other job ids, claim by
				// removing the map entry, unsubscribe, then run the callback outside the locks.
				lock (this.SyncRoot)
				{
					if (jobId != this.jobId)
					{
						return;
					}

					lock (this.owner.eventHandlers)
					{
						if (!this.owner.eventHandlers.Remove(jobId))
						{
							return;
						}

						this.owner.UnregisterEventHandlers(this);
					}
				}

				Exception handlerException;

				try
				{
					if (this.failureHandler != null)
					{
						handlerException = this.failureHandler(this.key, errorMessage);
					}
					else
					{
						JobInvoker.log.InfoFormat(
							"Job failure received but not handled. [ResultsType={0},ErrorMessage={1}]",
							typeof(TJobResults), errorMessage);
						handlerException = null;
					}
				}
				catch (Exception exception)
				{
					JobInvoker.log.Error("Unhandled exception in a job failure handler.", exception);
					handlerException = null;
				}

				this.owner.DecreasePendingJobCount(handlerException);
			}

			public void JobInvokerEventsService_CancelationReceived(Guid jobId)
			{
				// Same claim-then-handle sequence; a missing cancelation handler is only logged
				// and still decrements the count.
				lock (this.SyncRoot)
				{
					if (jobId != this.jobId)
					{
						return;
					}

					lock (this.owner.eventHandlers)
					{
						if (!this.owner.eventHandlers.Remove(jobId))
						{
							return;
						}

						this.owner.UnregisterEventHandlers(this);
					}
				}

				Exception handlerException;

				try
				{
					if (this.cancelationHandler != null)
					{
						handlerException = this.cancelationHandler(this.key);
					}
					else
					{
						JobInvoker.log.InfoFormat(
							"Job cancelation received but not handled. [ResultsType={0}]",
							typeof(TJobResults));
						handlerException = null;
					}
				}
				catch (Exception exception)
				{
					JobInvoker.log.Error("Unhandled exception in a job cancelation handler.", exception);
					handlerException = null;
				}

				this.owner.DecreasePendingJobCount(handlerException);
			}
		}

		#endregion
	}
}
