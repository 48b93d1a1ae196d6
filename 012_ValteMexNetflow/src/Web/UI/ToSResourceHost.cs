/*
 * Page host storing a NetflowTypeOfService, also exposed as NetflowObject; setting that property
 * with any other object type stores null.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ValteMex.Netflow.Web.UI
{
	public class ToSResourceHost : NetflowResourceHostBase, INetflowTypeOfServiceProvider
    {
		private NetflowTypeOfService _tos;
		public NetflowTypeOfService NetFlowTypeOfService
		{
			get {return _tos; }
			set {_tos = value; }
		}
		
		public override NetflowObject NetflowObject
		{
			get
			{
				return this.NetFlowTypeOfService;
			}
			set
			{
				this.NetFlowTypeOfService = value as NetflowTypeOfService;
			}
		}
	}
}
