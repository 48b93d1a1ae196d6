using ValteMex.Orion.NetFlow.Interfaces;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The scheduler as the CBQoS controller and result manager ask for it: tasks are added, looked
    /// up, removed and cleared.
    /// </summary>
    public partial class Scheduler : IScheduler
    {
        ScheduledTask IScheduler.this[int index] { get { return this[index]; } }
        ScheduledTask IScheduler.this[string taskName] { get { return this[taskName]; } }
        int IScheduler.Count { get { return Count; } }

        void IScheduler.Add(ScheduledTask task)
        {
            Add(task);
        }

        public void Remove(ScheduledTask task)
        {
            lock (_taskList)
            {
                _taskList.Remove(task);
            }
        }

        public void ClearAll()
        {
            lock (_taskList)
            {
                _taskList.Clear();
            }
        }
    }
}
