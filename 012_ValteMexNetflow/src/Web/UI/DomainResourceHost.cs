/*
 * Resource host that exposes a NetflowDomain to resources through the generic NetflowObject
 * property.
 */
using NetflowResourceHost = ValteMex.Netflow.Web.NetflowResourceHostBase;

namespace ValteMex.Netflow.Web.UI
{
    public class DomainResourceHost : NetflowResourceHostBase, INetflowDomainProvider
    {
        private NetflowDomain _domain;

        public NetflowDomain NetflowDomain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public override NetflowObject NetflowObject
        {
            get { return NetflowDomain; }
            // The direct cast throws InvalidCastException when any other NetflowObject type is
            // assigned.
            set { NetflowDomain = (NetflowDomain)value; }
        }
    }    
}
