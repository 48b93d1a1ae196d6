using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Netflow.Web.Reporting.ReportingDAL;

namespace ValteMex.Netflow.Web.UI
{
    /// <summary>
    /// A top-N resource of the newer framework: what its items are (key, prefix, display name), the
    /// data access that reports them, the view's filters and the item count rules.
    /// </summary>
    public abstract class TopUnifiedResourceBase : TopResourceBase
    {
        private IFilterCollection filters;

        public abstract string KeyName { get; }
        public abstract string Prefix { get; }
        public abstract string ItemDisplayName { get; }
        public abstract string ReportViewType { get; }
        public abstract string SummaryViewKey { get; }

        protected abstract ResourceType GetResourceType();

        protected abstract ReportingDALBase DAL { get; }

        /// <summary>The filters of the view's object, read once per request.</summary>
        protected IFilterCollection GetFilters
        {
            get { return filters ?? (filters = FiltersHelper.NetObjectIdToFilterCollection(NetObject.NetObjectID)); }
        }

        protected int DefaultItemCount { get; set; } = 5;
        protected bool AllowEditItemCount { get; set; } = true;
        protected bool AllowedUnlimitedItemCount { get; set; }
    }
}
