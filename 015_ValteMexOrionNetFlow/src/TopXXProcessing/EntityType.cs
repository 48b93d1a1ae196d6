namespace ValteMex.Orion.NetFlow.TopXXProcessing
{
    /// <summary>
    /// The kinds of top-XX entities whose old rows are deleted by type.
    /// </summary>
    public enum EntityType
    {
        Endpoint = 0,
        Application = 1,
        Conversation = 2
    }
}
