/*
 * Wraps a single interface identified by a key "NI:<id>", parsing the key into filters. Static
 * methods build one instance per enabled flow source for interface lists. Name comes from the base
 * class's Interface object.
 */
using System;
using System.Collections.Generic;
using System.Data;

using ValteMex.Logging;
using ValteMex.Netflow.Web.DAL;
using ValteMex.Orion.Web;

namespace ValteMex.Netflow.Web
{
    public class NetflowInterface : NetflowObject
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Returns the interface ID of each enabled flow source that joins to an interface and its
        /// node. Results are sorted by node caption, interface name and interface index, so the
        /// list appears grouped by node.
        /// </summary>
        private const string SEL_ALL_QUERY =
@"
Select NetflowSources.InterfaceID as ID
From NetflowSources 
inner join Interfaces on
    NetFlowSources.InterfaceID = Interfaces.InterfaceID and
    NetFlowSources.Enabled = 1 
inner join Nodes ON Interfaces.NodeID = Nodes.NodeID
order by Nodes.Caption, InterfaceName, InterfaceIndex ";

        public NetflowInterface(string netObjectId)
        {
            if (netObjectId.StartsWith("NI:"))
            {
                NetObjectID = netObjectId;

                try
                {
                    // Only the leading "N" is dropped, so "NI:12" is parsed as "I:12". A parse
                    // failure is logged and rethrown as ArgumentException with the original
                    // exception as its inner exception.
                    _filters = new Netflow.Reporting.FilterCollection(netObjectId.Substring(1));
                }
                catch (Exception ex)
                {
                    _log.Error("Failure parsing NetflowInterface key: " + netObjectId, ex);
                    throw new ArgumentException("Failure parsing NetObject key.", ex);
                }
            }
            else
            {
                throw new ArgumentException("Cannot construct a NetflowInterface from a key that does not begin with \"NI:\".");
            }
        }

        #region NetflowObject implementation
        public override string UnfilteredNetObjectID
        {
            // The key is returned as is, filters included.
            get { return NetObjectID; }
        }

        public override string Name
        {
            get { return Interface.Caption; }
        }
        #endregion
        #region IChartableNetflowObject members
        protected override string GetTotalBytesChartSQL()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override string GetTotalPacketsChartSQL()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override string GetUniqueVisitorsChartSQL()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region Static helper methods
        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            NetObject src = NetObjectFactory.Create(PreviewDAL.GetPreviewInterface(viewLim));
            return src;
        }
        #endregion

        /// <summary>
        /// this is an odd call because it takes a dataset, enumerates it, and returns 'NetObject's
        /// to buttress an interface dropdown.
        /// </summary>
        public static IEnumerable<NetObject> GetAllObjects()
        {
            // Each row's ID is turned back into an "NI:" key and passed through the constructor,
            // so every returned object has parsed filters just like one built from a request key.
            return GetNetflowObjects(
                SEL_ALL_QUERY,
                delegate(IDataReader reader)
                {
                    return new NetflowInterface("NI:" + Convert.ToString(reader["ID"]));
                }
                );
        }

        public static IEnumerable<NetObject> GetAllObjectsNotFiltered()
        {
            // Uses the same query and row mapping as GetAllObjects; only the base helper that is
            // called differs.
            return GetNetflowObjectsNotFiltered(
                SEL_ALL_QUERY,
                delegate(IDataReader reader)
                {
                    return new NetflowInterface("NI:" + Convert.ToString(reader["ID"]));
                }
                );
        }
    }
}
