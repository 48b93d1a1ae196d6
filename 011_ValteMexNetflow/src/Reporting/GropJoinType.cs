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
        ComplexBoth,
        // the names the IP address group object's chart queries use
        SourceIpAddress = SimpleSource,
        DestinationIpAddress = SimpleDest,
        DestIpAddress_SourceIpAddress_SourceGroupsTable = SimpleDest
    }
}
