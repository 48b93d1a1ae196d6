/*
 * Registers, once at application start, a factory for each net object kind under its id prefix.
 */
using System;
using System.Web;
using ValteMex.Netflow.Web;
using ValteMex.Orion.Web;

namespace NetFlowExample
{
    /// <summary>
    /// The platform's part: registers the traffic analysis module's net objects with the net object
    /// factory by their id prefixes.
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>
        /// ASP.NET calls this once before the first request, so every prefix is known before any
        /// page asks the factory for a net object.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            // Each lambda builds a new object from the id each time it is called; nothing is
            // created here.
            NetObjectFactory.Register("NA", id => new NetflowApplication(id));
            NetObjectFactory.Register("NN", id => new NetflowNode(id));
            NetObjectFactory.Register("NI", id => new NetflowInterface(id));
            NetObjectFactory.Register("NP", id => new NetflowProtocol(id));
            NetObjectFactory.Register("NTS", id => new NetflowTypeOfService(id));
            NetObjectFactory.Register("NG", id => new NetflowIPAddressGroup(id));
            NetObjectFactory.Register("NC", id => new NetflowConversation(id));
            // CCM is the only prefix here not starting with N.
            NetObjectFactory.Register("CCM", id => new NetflowCBQoS(id));
            NetObjectFactory.Register("NS", id => new NetflowAS(id));
            NetObjectFactory.Register("NSF", id => new NetflowSummaryFilters(id));
            NetObjectFactory.Register("NE", id => new NetflowEndpoint(id));
            NetObjectFactory.Register("ND", id => new NetflowDomain(id));
            NetObjectFactory.Register("NL1", id => new NetflowCountry(id));
            NetObjectFactory.Register("NASC", id => new NetflowASConv(id));
        }
    }
}
