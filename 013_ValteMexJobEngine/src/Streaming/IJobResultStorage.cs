namespace ValteMex.JobEngine.Streaming
{
    /// <summary>
    /// Storage the job engine hands to a running job for its results.
    /// </summary>
    public interface IJobResultStorage
    {
    }
}
