namespace ValteMex.Orion.NetFlow.TopXXProcessing
{
    /// <summary>
    /// How the top-XX entities of an interval are picked for flushing: the top ones by total, or all.
    /// </summary>
    public enum FlushingAlgorithm
    {
        TopByTotal = 0,
        All = 1
    }
}
