/*
 * Declares queries about NetFlow and CBQoS sources: counting and listing routers and their
 * interfaces, reading last-received times, and checking whether a node or interface is enabled,
 * manageable or has had traffic. Many members take netflow and cbqos flags that choose which kind
 * of source they cover.
 */
using System;
using System.Collections.Generic;

using ValteMex.Orion.NPM.Web;

namespace ValteMex.Netflow.Web.DALInterfaces
{
    public interface IAllNetFlowSourcesDAL
    {
        /// <summary>
        /// Gives the total as an int; the next overload gives it as a string.
        /// </summary>
        int GetTotalCountNumber(bool netflow, bool cbqos);
        string GetTotalCount(bool netflow, bool cbqos);

        List<Node> GetRouters(bool netflow, bool cbqos);

        List<Interface> GetRouterInterfacesForView(string nodeID, bool netflow, bool cbqos, int viewID);
        List<Interface> GetRouterInterfaces(string nodeID, bool netflow, bool cbqos);

        bool GetLastReceivedTime(int interfaceID, bool netflow, bool cbqos, out DateTime netFlowLastTime, out DateTime cbqosLastTime);

        bool IsInterfaceManageable(int interfaceID);

        bool GetLastReceivedTimeForNode(int nodeID, bool netflow, bool cbqos, out DateTime netFlowLastTime, out DateTime cbqosLastTime);
        string GetNodeFlowVersion(int nodeID);

        bool IsNodeNetFlowEnabled(int nodeID);

        bool IsInterfaceNetFlowEnabled(int interfaceID);
        bool HasInterfaceHadNetFlowTraffic(int interfaceId);
        bool HasNodeHadNetFlowTraffic(int nodeId);
    }
}
