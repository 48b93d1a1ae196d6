/*
 * Resource host that stores one NetflowCBQoS and exposes it through both the typed property and
 * the general NetflowObject override, which share the same field.
 */
using ValteMex.Netflow.Reporting;
using ValteMex.Orion.NPM.Web;

namespace ValteMex.Netflow.Web.UI
{
    public class CBQoSResourceHost : NetflowResourceHostBase, 
        INetflowCBQoSProvider, INetflowObjectProvider, INodeProvider
    {
        private NetflowCBQoS m_NetflowCBQoS;

        #region INetflowCBQoSProvider Members
        public NetflowCBQoS NetflowCBQoS
        {
            get {return m_NetflowCBQoS;}
            set {m_NetflowCBQoS = value;}
        }

        #endregion

        #region INetflowObjectProvider Members
        public override NetflowObject NetflowObject
        {
            get{return NetflowCBQoS;}
            // Assigning an object that is not a NetflowCBQoS stores null, because "as" yields null
            // when the cast fails.
            set{NetflowCBQoS = value as NetflowCBQoS;}
        }

        #endregion
    }
}
