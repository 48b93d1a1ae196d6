// Stand-in for Amib.Threading (SmartThreadPool): the settings of one work item.
namespace Amib.Threading
{
    public class WorkItemInfo
    {
        public WorkItemInfo()
        {
            CallToPostExecute = CallToPostExecute.Always;
            WorkItemPriority = WorkItemPriority.Normal;
        }

        public WorkItemInfo(WorkItemInfo other)
        {
            UseCallerCallContext = other.UseCallerCallContext;
            UseCallerHttpContext = other.UseCallerHttpContext;
            DisposeOfStateObjects = other.DisposeOfStateObjects;
            CallToPostExecute = other.CallToPostExecute;
            PostExecuteWorkItemCallback = other.PostExecuteWorkItemCallback;
            WorkItemPriority = other.WorkItemPriority;
        }

        public bool UseCallerCallContext { get; set; }
        public bool UseCallerHttpContext { get; set; }
        public bool DisposeOfStateObjects { get; set; }
        public CallToPostExecute CallToPostExecute { get; set; }
        public PostExecuteWorkItemCallback PostExecuteWorkItemCallback { get; set; }
        public WorkItemPriority WorkItemPriority { get; set; }
    }
}
