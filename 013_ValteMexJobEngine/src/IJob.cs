using ValteMex.JobEngine.Streaming;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// A job that the job engine runs; it writes its results into the storage it is given.
    /// </summary>
    public interface IJob
    {
        void Execute(IJobResultStorage output);

        void Cancel();
    }
}
