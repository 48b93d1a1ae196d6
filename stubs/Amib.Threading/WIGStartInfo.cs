// Stand-in for Amib.Threading (SmartThreadPool): the settings a work items group gives its work items.
namespace Amib.Threading
{
    public class WIGStartInfo
    {
        public WIGStartInfo()
        {
            CallToPostExecute = CallToPostExecute.Always;
            WorkItemPriority = WorkItemPriority.Normal;
        }

        /// <summary>The state of a work item queued with arguments is the array of those arguments.</summary>
        public bool FillStateWithArgs { get; set; }
        public bool UseCallerCallContext { get; set; }
        public bool UseCallerHttpContext { get; set; }
        public bool DisposeOfStateObjects { get; set; }
        public CallToPostExecute CallToPostExecute { get; set; }
        public PostExecuteWorkItemCallback PostExecuteWorkItemCallback { get; set; }
        public WorkItemPriority WorkItemPriority { get; set; }
    }
}
