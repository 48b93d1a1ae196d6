/*
 * Holds ScheduledTask entries reachable by index or name, with run, begin and end controls plus
 * add, remove and clear.
 */
namespace ValteMex.Orion.NetFlow.Interfaces
{
    public interface IScheduler
    {
        void Run();
        void Begin();
        void End();
        ScheduledTask this[int index] { get; }
        ScheduledTask this[string taskName] { get; }
        int Count { get; }
        void Add(ScheduledTask task);
        void ClearAll();
        void Remove(ScheduledTask task);
    }
}
