/*
 * Hosts a resource around an AS conversation object. The base NetflowObject property and
 * NetflowASConv share one backing field, so setting either one changes what both return.
 */
using ValteMex.Orion.NPM.Web;

namespace ValteMex.Netflow.Web.UI
{
    public class ASConvResourceHost : NetflowResourceHostBase, INetflowASConvProvider
    {
        private NetflowASConv _asConv;

        #region INetflowASConvProvider Members

        public NetflowASConv NetflowASConv
        {
            get { return _asConv; }
            set { _asConv = value; }
        } 

        #endregion

        #region INetflowObjectProvider Members

        public override NetflowObject NetflowObject
        {
            get { return NetflowASConv; }
            // The cast throws InvalidCastException for a NetflowObject of another type; null
            // passes through as null.
            set { NetflowASConv = (NetflowASConv)value; }
        }

        #endregion
    }
}
