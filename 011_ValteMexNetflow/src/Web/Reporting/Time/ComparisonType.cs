namespace ValteMex.Netflow.Web.Reporting.Time
{
    /// <summary>
    /// How two time periods are compared; 012's detail view names it in an alias only, so it has no values yet.
    /// </summary>
    public enum ComparisonType
    {
    }
}
