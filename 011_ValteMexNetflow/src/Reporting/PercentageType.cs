namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// A two-way choice between relative and absolute percentages.
    /// </summary>
    public enum PercentageType
    {
        Relative,
        Absolute
    }
}
