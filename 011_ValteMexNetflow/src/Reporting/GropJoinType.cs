namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Selects how a filter is joined to the flow data, by source, destination, both or a complex
    /// join.
    /// </summary>
    public enum GropJoinType
    {
        SimpleSource,
        SimpleDest,
        SimpleSourceDest,
        ComplexBoth
    }
}
