/*
 * Resource host holding a NetflowInterface and exposing it both as the generic NetflowObject and
 * through its underlying Interface.
 */
using ValteMex.Orion.NPM.Web;
using ValteMex.Orion.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    public class InterfaceResourceHost : NetflowResourceHostBase, INetflowInterfaceProvider
    {
        private NetflowInterface _interface;

        public NetflowInterface NetflowInterface
        {
            get { return _interface; }
            set { _interface = value; }
        }

        public override NetflowObject NetflowObject
        {
            get { return NetflowInterface; }
            // Because of the as-cast, assigning another kind of object stores null instead of
            // throwing.
            set { NetflowInterface = value as NetflowInterface; }
        }

        public Interface Interface
        {
            // Requires NetflowInterface to be set; otherwise this throws NullReferenceException.
            get { return NetflowInterface.Interface; }
        }
    }
}
