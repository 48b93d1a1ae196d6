// Stand-in for Amib.Threading (SmartThreadPool): a queued callback, its state and its outcome.
using System;
using Amib.Threading.Internal;

namespace Amib.Threading
{
    public class WorkItem : IWorkItemResult
    {
        private readonly WorkItemInfo _info;
        private readonly WorkItemCallback _callback;

        public WorkItem(IWorkItemsGroup workItemsGroup, WorkItemInfo workItemInfo, WorkItemCallback callback, object state)
        {
            WorkItemsGroup = workItemsGroup;
            _info = workItemInfo;
            _callback = callback;
            State = state;
        }

        public IWorkItemsGroup WorkItemsGroup { get; private set; }
        public object State { get; private set; }
        public object Result { get; private set; }
        public object Exception { get; private set; }

        /// <summary>Runs the callback, keeps its result or exception, then calls the post-execute callback.</summary>
        public void Execute()
        {
            try
            {
                Result = _callback(State);
            }
            catch (Exception e)
            {
                Exception = e;
            }
            // This stub has no cancelling, so only WhenWorkItemNotCanceled matters;
            // SmartThreadPool also runs the callback for canceled items when WhenWorkItemCanceled
            // is set.
            if (_info.PostExecuteWorkItemCallback != null && (_info.CallToPostExecute & CallToPostExecute.WhenWorkItemNotCanceled) != 0)
            {
                _info.PostExecuteWorkItemCallback(this);
            }
            if (_info.DisposeOfStateObjects && State is IDisposable)
            {
                ((IDisposable)State).Dispose();
            }
        }
    }
}
