/*
 * Builds WorkItem objects for a work-item group from a callback, an optional state object and
 * optional per-item settings. The shorter overloads forward to longer ones with a null state. Each
 * full overload first rejects multicast delegates through ValidateCallback, then fills a fresh
 * WorkItemInfo from the group's WIGStartInfo, replacing only the values the caller passed in
 * (priority, the post-execute callback, the CallToPostExecute value). One overload instead takes a
 * ready WorkItemInfo and hands the WorkItem a new WorkItemInfo built from it. Validation runs
 * before any object is built, so a rejected delegate leaves nothing half created.
 */
using System;

namespace Amib.Threading.Internal
{
	public class WorkItemFactory
	{
		#region Public Static methods

		/// <summary>
		/// Binds to the (callback, object state) overload with a null state, so priority and
		/// post-execute settings all come from wigStartInfo.
		/// </summary>
		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemCallback callback)
		{
			return WorkItemFactory.CreateWorkItem(workItemsGroup, wigStartInfo, callback, null);
		}

		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemCallback callback,
			WorkItemPriority workItemPriority)
		{
			// Binds to the overload taking state and priority; the null can't go to the
			// post-execute overload because the last argument is a priority, not a delegate.
			return WorkItemFactory.CreateWorkItem(workItemsGroup, wigStartInfo, callback, null, workItemPriority);
		}

		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemInfo workItemInfo,
			WorkItemCallback callback)
		{
			// Goes through the overload that validates both the main callback and the
			// PostExecuteWorkItemCallback carried in workItemInfo.
			return WorkItemFactory.CreateWorkItem(workItemsGroup, wigStartInfo, workItemInfo, callback, null);
		}

		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemCallback callback, 
			object state)
		{
            ValidateCallback(callback);
			WorkItemInfo workItemInfo = new WorkItemInfo();

			// In this overload every setting except the item's own callback and state is taken
			// from the group start info.
			workItemInfo.UseCallerCallContext = wigStartInfo.UseCallerCallContext;
			workItemInfo.UseCallerHttpContext = wigStartInfo.UseCallerHttpContext;
			workItemInfo.PostExecuteWorkItemCallback = wigStartInfo.PostExecuteWorkItemCallback;
			workItemInfo.CallToPostExecute = wigStartInfo.CallToPostExecute;
			workItemInfo.DisposeOfStateObjects = wigStartInfo.DisposeOfStateObjects;
			workItemInfo.WorkItemPriority = wigStartInfo.WorkItemPriority;

			WorkItem workItem = new WorkItem(workItemsGroup, workItemInfo, callback, state);
			return workItem;
		}

		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemCallback callback, 
			object state,
			WorkItemPriority workItemPriority)
		{
            ValidateCallback(callback);
			WorkItemInfo workItemInfo = new WorkItemInfo();

			workItemInfo.UseCallerCallContext = wigStartInfo.UseCallerCallContext;
			workItemInfo.UseCallerHttpContext = wigStartInfo.UseCallerHttpContext;
			workItemInfo.PostExecuteWorkItemCallback = wigStartInfo.PostExecuteWorkItemCallback;
			workItemInfo.CallToPostExecute = wigStartInfo.CallToPostExecute;
			workItemInfo.DisposeOfStateObjects = wigStartInfo.DisposeOfStateObjects;
			// The explicit priority replaces the group's default; all other settings still come
			// from wigStartInfo.
			workItemInfo.WorkItemPriority = workItemPriority;

			WorkItem workItem = new WorkItem(workItemsGroup, workItemInfo, callback, state);
			return workItem;
		}


		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemInfo workItemInfo,
			WorkItemCallback callback, 
			object state)
		{
            ValidateCallback(callback);
            // The post-execute callback here comes from the caller's WorkItemInfo, so it is
            // checked as well as the main callback.
            ValidateCallback(workItemInfo.PostExecuteWorkItemCallback);
			// The WorkItem receives a new WorkItemInfo built from the caller's rather than the
			// caller's own instance; wigStartInfo plays no part in this overload.
			WorkItem workItem = new WorkItem(workItemsGroup, new WorkItemInfo(workItemInfo), callback, state);
			return workItem;
		}

		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemCallback callback,
			object state,
			PostExecuteWorkItemCallback postExecuteWorkItemCallback)
		{
            ValidateCallback(callback);
            ValidateCallback(postExecuteWorkItemCallback);
			WorkItemInfo workItemInfo = new WorkItemInfo(); 

			workItemInfo.UseCallerCallContext = wigStartInfo.UseCallerCallContext;
			workItemInfo.UseCallerHttpContext = wigStartInfo.UseCallerHttpContext;
			// The caller's post-execute callback overrides the group's, while the
			// CallToPostExecute value still comes from wigStartInfo.
			workItemInfo.PostExecuteWorkItemCallback = postExecuteWorkItemCallback;
			workItemInfo.CallToPostExecute = wigStartInfo.CallToPostExecute;
			workItemInfo.DisposeOfStateObjects = wigStartInfo.DisposeOfStateObjects;
			workItemInfo.WorkItemPriority = wigStartInfo.WorkItemPriority;

			WorkItem workItem = new WorkItem(workItemsGroup, workItemInfo, callback, state);
			return workItem;
		}

		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemCallback callback,
			object state,
			PostExecuteWorkItemCallback postExecuteWorkItemCallback,
			WorkItemPriority workItemPriority)
		{
            ValidateCallback(callback);
            ValidateCallback(postExecuteWorkItemCallback);
			WorkItemInfo workItemInfo = new WorkItemInfo(); 

			workItemInfo.UseCallerCallContext = wigStartInfo.UseCallerCallContext;
			workItemInfo.UseCallerHttpContext = wigStartInfo.UseCallerHttpContext;
			workItemInfo.PostExecuteWorkItemCallback = postExecuteWorkItemCallback;
			workItemInfo.CallToPostExecute = wigStartInfo.CallToPostExecute;
			workItemInfo.DisposeOfStateObjects = wigStartInfo.DisposeOfStateObjects;
			workItemInfo.WorkItemPriority = workItemPriority;

			WorkItem workItem = new WorkItem(workItemsGroup, workItemInfo, callback, state);
			return workItem;
		}

		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemCallback callback,
			object state,
			PostExecuteWorkItemCallback postExecuteWorkItemCallback,
			CallToPostExecute callToPostExecute)
		{
            ValidateCallback(callback);
            ValidateCallback(postExecuteWorkItemCallback);
			WorkItemInfo workItemInfo = new WorkItemInfo(); 

			workItemInfo.UseCallerCallContext = wigStartInfo.UseCallerCallContext;
			workItemInfo.UseCallerHttpContext = wigStartInfo.UseCallerHttpContext;
			workItemInfo.PostExecuteWorkItemCallback = postExecuteWorkItemCallback;
			// Both the post-execute callback and CallToPostExecute come from the caller here;
			// priority and the context flags stay with the group.
			workItemInfo.CallToPostExecute = callToPostExecute;
			workItemInfo.DisposeOfStateObjects = wigStartInfo.DisposeOfStateObjects;
			workItemInfo.WorkItemPriority = wigStartInfo.WorkItemPriority;

			WorkItem workItem = new WorkItem(workItemsGroup, workItemInfo, callback, state);
			return workItem;
		}

		public static WorkItem CreateWorkItem(
			IWorkItemsGroup workItemsGroup, 
			WIGStartInfo wigStartInfo,
			WorkItemCallback callback,
			object state,
			PostExecuteWorkItemCallback postExecuteWorkItemCallback,
			CallToPostExecute callToPostExecute,
			WorkItemPriority workItemPriority)
		{
            ValidateCallback(callback);
            ValidateCallback(postExecuteWorkItemCallback);
			WorkItemInfo workItemInfo = new WorkItemInfo(); 

			workItemInfo.UseCallerCallContext = wigStartInfo.UseCallerCallContext;
			workItemInfo.UseCallerHttpContext = wigStartInfo.UseCallerHttpContext;
			workItemInfo.PostExecuteWorkItemCallback = postExecuteWorkItemCallback;
			workItemInfo.CallToPostExecute = callToPostExecute;
			// In the most explicit overload only the two context flags and DisposeOfStateObjects
			// are inherited from wigStartInfo.
			workItemInfo.WorkItemPriority = workItemPriority;
			workItemInfo.DisposeOfStateObjects = wigStartInfo.DisposeOfStateObjects;

			WorkItem workItem = new WorkItem(workItemsGroup, workItemInfo, callback, state);
			return workItem;
		}
		#endregion

        /// <summary>
        /// Null passes, and so does any single-target delegate; a combined delegate such as a + b
        /// has an invocation list of length 2 and throws NotSupportedException.
        /// </summary>
        private static void ValidateCallback(Delegate callback)
        {
			if(callback != null && callback.GetInvocationList().Length > 1)
			{
                throw new NotSupportedException("SmartThreadPool doesn't support delegates chains");
			}
        }
	}
}
