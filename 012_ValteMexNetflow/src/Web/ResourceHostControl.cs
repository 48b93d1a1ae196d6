/*
 * Supplies page-level hosts that expose the NetFlow object named in the request's NetObject query
 * string to child resources. The base host builds the object through NetObjectFactory and sends
 * the user to an account-limitation page when access is denied. The derived hosts narrow the
 * stored object to an endpoint or an application.
 */
using System;
using ValteMex.Netflow.DAL;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Orion.NPM.Web;
using ValteMex.Orion.Web;
using ValteMex.Orion.Web.UI;

namespace ValteMex.Netflow.Web
{
    public abstract class NetflowResourceHostBase : ResourceHostControl, INetflowObjectProvider, INodeProvider
    {
        public abstract NetflowObject NetflowObject { get; set; }

        public Node Node
        {
            // Delegates to the current NetflowObject, so it needs LoadFromRequest or the setter to
            // have run first.
            get { return this.NetflowObject.Node; }
        }

        public override void LoadFromRequest()
        {
            string netobject = this.Page.Request.QueryString["NetObject"];

            try
            {
                // The factory result is cast to NetflowObject, and the derived setter then casts
                // to its concrete type. A mismatched NetObject surfaces as InvalidCastException,
                // which is not caught here.
                this.NetflowObject = (NetflowObject)NetObjectFactory.Create( netobject );
            }
            catch( AccountLimitationException )
            {
                // Only AccountLimitationException is handled: the request moves server-side to the
                // error page, carrying the original NetObject value in its query string.
                this.Page.Server.Transfer( String.Format( "/Orion/AccountLimitationError.aspx?NetObject={0}", netobject ) );
            }
        }

    }
}

namespace ValteMex.Netflow.Web.UI
{
    public class EndpointResourceHost : NetflowResourceHostBase, INetflowEndpointProvider
	{
        private NetflowEndpoint _endpoint;

        public NetflowEndpoint NetflowEndpoint
        {
            get { return _endpoint; }
            set { _endpoint = value; }
        }

        public override NetflowObject NetflowObject
        {
            get { return this.NetflowEndpoint; }
            // Assigning any NetflowObject that is not a NetflowEndpoint throws
            // InvalidCastException.
            set { this.NetflowEndpoint = (NetflowEndpoint)value; }
        }
    }

    public class ApplicationResourceHost : NetflowResourceHostBase, INetflowApplicationProvider
	{
		private NetflowApplication _app;

		public NetflowApplication NetflowApplication
		{
			get { return _app; }
			set { _app = value; }
		}

		public override NetflowObject NetflowObject
		{
			get { return this.NetflowApplication; }
			// Assigning any NetflowObject that is not a NetflowApplication throws
			// InvalidCastException.
			set { this.NetflowApplication = (NetflowApplication)value; }
		}
	}
}
