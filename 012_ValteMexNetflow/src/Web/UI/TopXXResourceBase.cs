/*
 * Adds to TopXXBase the parts shared by NetFlow "Top XX" resources: it finds the NetFlow object
 * the resource reports on, uses that object's period as the subtitle, and builds the edit page URL
 * with the item-count options. The object comes from an enclosing provider when one exists,
 * otherwise from the request or the surrounding node or interface resource.
 */
using System;
using ValteMex.Logging;
using ValteMex.Netflow.Config;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Orion.NPM.Web;
using ValteMex.Orion.Web;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopXXResourceBase : TopXXBase
    {
        private static readonly Log _log = new Log();
        const string RESOURCE_EDIT_PATH = "/Orion/TrafficAnalysis/Editors/TopXXReportEdit.aspx";
    
        protected TopXXResourceBase() {}

        public override string SubTitle
        {
            get
            {
                // Without a resource or a resolvable NetFlow object the subtitle is empty, and
                // TopXXBase then builds its async TimePeriod from that empty text.
                if (this.Resource == null)
                    return string.Empty;

                NetflowObject netObject = this.NetObject;
                if (netObject == null)
                    return string.Empty;

                return netObject.Period;
            }
        }

        public override string EditURL
        {
            get
            {
                string editUrl = UIHelper.FormatEditUrl(RESOURCE_EDIT_PATH, this.Resource.ID);
                // The editor receives whether an unlimited count is allowed, the default count,
                // and whether the count field is hidden, the last being the inverse of
                // AllowEditItemCount.
                editUrl += string.Format("&AllowUMaxMessages={0}&DefaultUMaxMessages={1}&HideMaxMessages={2}", this.AllowedUnlimitedItemCount, this.DefaultItemCount, !this.AllowEditItemCount);
                return editUrl;
            }
        }

        protected NetflowObject NetObject
        {
            get
            {
                // Resolution order: an INetflowObjectProvider container, then a NetObject query
                // string value starting with NN or NI, then an interface provider, then a node
                // provider.
                INetflowObjectProvider objectProvider = this.GetInterfaceInstance<INetflowObjectProvider>();
                if (objectProvider == null)
                {
                    try
                    {
                        // A missing NetObject value makes ToUpper throw. That exception, like any
                        // other on this path, is logged at debug level and gives null.
                        string netObj = this.Request.QueryString["NetObject"].ToUpper();
                        if (netObj.StartsWith("NN") || netObj.StartsWith("NI"))
                        {
                            return (NetflowObject)NetObjectFactory.Create(netObj);
                        }
                        else
                        {
                            IInterfaceProvider interfaceNodeProvider = this.GetInterfaceInstance<IInterfaceProvider>();
                            if (interfaceNodeProvider == null)
                            {
                                INodeProvider nodeProvider = this.GetInterfaceInstance<INodeProvider>();
                                if (nodeProvider == null)
                                {
                                    // With no provider of any kind, the resource is logged as
                                    // unsupported and gets no NetFlow object.
                                    _log.WarnFormat("Resource at path \"{0}\" with ID {1} unsupported.", this.Resource.File, this.Resource.ID);
                                    return null;
                                }
                                // A plain node or interface ID is turned into its NetFlow form by
                                // prefixing "N" before passing it to the factory.
                                return (NetflowObject)NetObjectFactory.Create(string.Format("N{0}", nodeProvider.Node.NetObjectID));
                            }
                            return (NetflowObject)NetObjectFactory.Create(string.Format("N{0}", interfaceNodeProvider.Interface.NetObjectID));
                        }
                    }
                    catch (Exception e)
                    {
                        _log.DebugFormat("Caught Exception in TopXXResourceBase.NetObject_get: {0}", e);
                        return null;
                    }
                }
                return objectProvider.NetflowObject;
            }
        }
}
}
