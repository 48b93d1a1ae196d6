namespace ValteMex.Netflow.Web.UI
{
    /// <summary>
    /// A top-N resource drawn by the platform's core charts: it describes its items and builds the
    /// parameters the chart and its legend read.
    /// </summary>
    public abstract class TopResourceCoreChartBase : TopResourceBase
    {
        private TopResourceParameters parameters;

        protected abstract TopResourceDescriptor GetDescriptor();

        protected virtual TopResourceParameters GetResourceParameters(TopResourceDescriptor descriptor, TopResourceProperties properties, bool fillNetObjectAndFilters)
        {
            return new TopResourceParameters(this, descriptor, properties, fillNetObjectAndFilters);
        }

        public TopResourceParameters Parameters
        {
            get { return parameters ?? (parameters = GetResourceParameters(GetDescriptor(), new TopResourceProperties(this), true)); }
        }

        protected override bool IsAllowed()
        {
            return Parameters.IsAllowed;
        }
    }
}
