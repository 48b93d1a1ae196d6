/*
 * Base page for NetFlow detail views. It exposes the current net object as a NetflowObject and
 * refuses node sources filtered on both ingress and egress. It also builds links that keep the
 * page path while replacing the NetObject filter key. Conversation views embed the two endpoint
 * sort values in the key, and CBQoS views use a C prefix instead of N.
 */
using System;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Web.Reporting.Time;
using ValteMex.Orion.Web;
using ValteMex.Orion.Web.Reporting.Filters;
using ValteMex.Orion.Web.UI;
using ComparisonType = ValteMex.Netflow.Web.Reporting.Time.ComparisonType;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class NetflowDetailView : NetflowView
    {
        protected DateTime _start;

        public override NetflowObject NetflowObject
        {
            get
            {
                var netObj = NetObject as NetflowObject;

                if (netObj != null)
                {
                    // Throws on every read when the source filter is a node and the direction
                    // includes both egress and ingress; a net object of another type yields null.
                    if (netObj.Filters.NetflowSource is NodeFilter &&
                        FlowDirectionTypeHelper.Contains(netObj.Filters.FlowDirection, FlowDirectionFilter.FlowDirectionType.Egress) &&
                        FlowDirectionTypeHelper.Contains(netObj.Filters.FlowDirection, FlowDirectionFilter.FlowDirectionType.Ingress))
                    {
                        throw new InvalidOperationException("Both Flow Direction is not allowed for NetFlow Node Detail view.");
                    }
                }
                return NetObject as NetflowObject;
            }
        }

        public override string GetURLForFilterID(string filterID)
        {
            string netFlowObject = string.Empty;

            if (ViewType.Equals("Netflow Conversation", StringComparison.InvariantCultureIgnoreCase))
            {
                // Requires the page to be an OrionView whose net object is a conversation;
                // otherwise the cast or the conv access throws.
                var conv = (Page as OrionView).NetObject as NetflowConversation;
                netFlowObject = string.Format("C:{0}-{1};", conv.IPSort1, conv.IPSort2);
            }

            if (ViewType.Equals("CBQoS", StringComparison.InvariantCultureIgnoreCase))
            {
                return string.Format("{0}?NetObject=C{1}{2}", Request.Url.AbsolutePath, netFlowObject, filterID);
            }

            // A conversation view with sort values 10 and 20 and filterID "T:Today;" gives
            // "path?NetObject=NC:10-20;T:Today;".
            return string.Format("{0}?NetObject=N{1}{2}", Request.Url.AbsolutePath, netFlowObject, filterID);
        }

        public string UnfilteredViewLink
        {
            get { return string.Format("{0}?NetObject={1}", ViewInfo.PagePath, NetflowObject.UnfilteredNetObjectID); }
        }
    }
}
