namespace ValteMex.Netflow.Reporting.Common.Filters
{
    public static class FlowDirectionTypeHelper
    {
        /// <summary>True when every direction in <paramref name="part"/> is in <paramref name="direction"/>.</summary>
        public static bool Contains(FlowDirectionFilter.FlowDirectionType direction, FlowDirectionFilter.FlowDirectionType part)
        {
            return (direction & part) == part;
        }
    }
}
