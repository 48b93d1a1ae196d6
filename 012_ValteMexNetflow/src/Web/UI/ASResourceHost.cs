using ValteMex.Logging;
using ValteMex.Netflow.Web.Reporting.ReportingDAL;
using ValteMex.Orion.NPM.Web;
using static ValteMex.Netflow.Web.Resources;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Orion.Web;

namespace ValteMex.Netflow.Web.UI
{
    /// <summary>
    /// ResourceHost implementation for Autonomous Systems (AS)
    /// </summary>
    public class ASResourceHost : NetflowResourceHostBase, INetflowASProvider, INetflowObjectProvider, INodeProvider
    {
        private NetflowAS _as;

        /// <summary>
        /// Gets or sets AS with help of which ResourceHost compose it data for the view
        /// </summary>
        public NetflowAS NetflowAS
        {
            get { return _as; }
            set
            {
                _as = value;
            }
        }

        /// <summary>
        /// Gets or sets AS with help of which ResourceHost compose it's data for the view. Default is null.
        /// </summary>
        public override NetflowObject NetflowObject
        {
            get { return NetflowAS; }
            // The cast throws InvalidCastException for any NetflowObject that is not a NetflowAS;
            // null is accepted.
            set { NetflowAS = (NetflowAS)value; }
        }
    }
}
