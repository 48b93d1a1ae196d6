using System;
using System.Collections.Generic;
using ValteMex.Orion.NPM.Web;
using ValteMex.Orion.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    /// <summary>
    /// Base of the top-N resources of the newer resource framework: the kinds of resource and of view
    /// their links depend on, and the object of the view.
    /// </summary>
    public abstract class TopResourceBase : BaseResourceControl
    {
        public enum ResourceType { Unknown, EndpointCentric, CBQoS }

        public enum ViewType { Summary, NetFlowNode, NetFlowInterface, OrionNode, OrionInterface }

        /// <summary>The provider interfaces the view must offer for the resource to work.</summary>
        public virtual IEnumerable<Type> RequiredInterfaces
        {
            get { return new[] { typeof(INetflowObjectProvider) }; }
        }

        /// <summary>
        /// The view's NetFlow object: from a NetFlow provider, else the object of the Orion node or
        /// interface the view shows.
        /// </summary>
        public static NetflowObject GetNetObject(BaseResourceControl resource)
        {
            INetflowObjectProvider provider = resource.GetInterfaceInstance<INetflowObjectProvider>();
            if (provider != null)
                return provider.NetflowObject;
            IInterfaceProvider interfaceProvider = resource.GetInterfaceInstance<IInterfaceProvider>();
            if (interfaceProvider != null)
                return (NetflowObject)ValteMex.Orion.Web.NetObjectFactory.Create("N" + interfaceProvider.Interface.NetObjectID);
            INodeProvider nodeProvider = resource.GetInterfaceInstance<INodeProvider>();
            return nodeProvider == null ? null : (NetflowObject)ValteMex.Orion.Web.NetObjectFactory.Create("N" + nodeProvider.Node.NetObjectID);
        }

        /// <summary>The kind of view the resource is on, which decides where its item links lead.</summary>
        public static ViewType GetViewType(BaseResourceControl resource, NetflowObject netObject)
        {
            if (netObject is NetflowSummaryFilters)
                return ViewType.Summary;
            bool netflowView = resource.GetInterfaceInstance<INetflowObjectProvider>() != null;
            if (netObject != null && netObject.Interface != null)
                return netflowView ? ViewType.NetFlowInterface : ViewType.OrionInterface;
            return netflowView ? ViewType.NetFlowNode : ViewType.OrionNode;
        }

        protected NetflowObject NetObject
        {
            get { return GetNetObject(this); }
        }

        protected virtual bool IsAllowed()
        {
            return true;
        }

        /// <summary>A resource its view does not allow is hidden.</summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!IsAllowed())
            {
                Visible = false;
                return;
            }
            base.OnLoad(e);
        }
    }
}
