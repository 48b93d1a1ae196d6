/*
 * Resource host that carries an IP address group for the resources it contains, exposing the group
 * both directly and through the general NetflowObject property.
 */
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Orion.NPM.Web;
using ValteMex.Orion.Web.UI;
using System.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    [ParseChildren(false)]
    public class IPGroupResourceHost : NetflowResourceHostBase, INetflowIPAddressGroupProvider
    {
        private NetflowIPAddressGroup _ipGroup;

        public NetflowIPAddressGroup NetflowIPAddressGroup
        {
            get { return _ipGroup; }
            set
            {
                _ipGroup = value;
            }
        }

        public override NetflowObject NetflowObject
        {
            get { return NetflowIPAddressGroup; }
            // The "as" cast means that assigning any object that is not an IP address group stores
            // null.
            set { NetflowIPAddressGroup = value as NetflowIPAddressGroup; }
        }
    }
}
