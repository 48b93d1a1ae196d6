using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Orion.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    /// <summary>
    /// What a top-N chart resource of the newer framework works with: the view's object and filters,
    /// the kind of view, whether the resource is allowed there and how many items it shows.
    /// </summary>
    public class TopResourceParameters
    {
        public TopResourceParameters(BaseResourceControl resourceControl, TopResourceDescriptor descriptor,
                                     TopResourceProperties properties, bool fillNetObjectAndFilters)
        {
            Descriptor = descriptor;
            descriptor.Parameters = this;
            if (fillNetObjectAndFilters)
            {
                NetObject = TopResourceBase.GetNetObject(resourceControl);
                Filters = FiltersHelper.NetObjectIdToFilterCollection(NetObject.NetObjectID);
                ViewType = TopResourceBase.GetViewType(resourceControl, NetObject);
                IsAllowed = GetIsAllowed(NetObject);
            }
            ItemCount = GetItemCount(properties, 5);
        }

        public TopResourceDescriptor Descriptor { get; private set; }
        public NetflowObject NetObject { get; private set; }
        public IFilterCollection Filters { get; private set; }
        public TopResourceBase.ViewType ViewType { get; private set; }
        public bool IsAllowed { get; private set; }
        public int ItemCount { get; private set; }

        protected virtual bool GetIsAllowed(NetflowObject netObject)
        {
            return true;
        }

        /// <summary>The user's count where the descriptor lets it be edited, else the default.</summary>
        protected virtual int GetItemCount(TopResourceProperties properties, int defaultItemCount)
        {
            if (!Descriptor.AllowEditItemCount || properties.MaxMessages == TopResourceProperties.UnsetItemCount)
                return defaultItemCount;
            return properties.MaxMessages;
        }
    }
}
