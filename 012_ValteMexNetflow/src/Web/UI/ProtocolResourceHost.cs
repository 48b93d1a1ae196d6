/*
 * Resource host holding a NetflowProtocol; the NetflowObject property reads and writes the same
 * field.
 */
using NetflowResourceHost = ValteMex.Netflow.Web.NetflowResourceHostBase;

namespace ValteMex.Netflow.Web.UI
{
    public class ProtocolResourceHost : NetflowResourceHostBase, INetflowProtocolProvider
    {
        private NetflowProtocol _protocol;

        public override NetflowObject NetflowObject
        {
            get { return NetflowProtocol; }
            // Assigning any other NetflowObject type throws InvalidCastException.
            set { NetflowProtocol = (NetflowProtocol)value; }
        }

        public NetflowProtocol NetflowProtocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }
    }
}
