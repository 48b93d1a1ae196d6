/*
 * Restricts Netflow report queries to one node: the constructor takes the first value
 * Utils.ParseFilterID extracts from an ID matching the N:digits pattern, and that positive number
 * drives the SQL predicate, the node-name lookup and the one-element ID list. Only one node per
 * filter is supported, so Include and Exclude throw.
 */
using System;
using ValteMex.Netflow.Reporting.ReportingBLL;
using ValteMex.Netflow.Reporting.ReportingDAL;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Provides node-centric filtering.
    /// </summary>
    public class NodeFilter : INetflowSourceFilter
    {
        public NodeFilter(string newFilterID)
        {
            // Only the first parsed value is used; an ID such as N:0 fits the pattern but is
            // rejected by the check below.
            _nodeID = Convert.ToInt64(Utils.ParseFilterID(newFilterID, _REGEX_ID)[0]);
            if( _nodeID <= 0 )
                throw new ArgumentException("Node ID must be greater than zero.");

            _filterID = newFilterID;
        }

        private NodeFilter() { }

        public long NodeID { get { return _nodeID; } }
        private static readonly string _REGEX_ID = @"^[nN]:\d+$";
        private readonly string _filterID;
        private readonly long _nodeID;

        #region INetflowFilter Members

        public string FilterID { get { return _filterID; } }

        public string FilterSQL(bool ingress, bool egress)
        {
            // ingress and egress are ignored; node 42 gives " (NodeID=42)" either way.
            return String.Format(" (NodeID={0})", NodeID);
        }

        public string FilterName { get { return "traversing through " + LookupFunctionsDAL.LookupNodeName(_nodeID); } }
        public string[] FilterIDs { get { return new[] { _nodeID.ToString() }; } }

        /// <summary>
        /// The ID pattern has no ~ form, so a node filter is never exclusive.
        /// </summary>
        public bool IsExclusive { get { return false; } }
        public bool RequiresCorrelationJoin { get { return false; } }

        public string Prefix
        {
            get { return "N:"; }
        }

        public void Include(string[] ids)
        {
            throw new NotImplementedException("Multiple-node NodeFilters are not supported.");
        }

        public void Exclude(string[] ids)
        {
            throw new NotImplementedException("Multiple-node NodeFilters are not supported.");
        }

        public string GetName(string id)
        {
            return LookupFunctionsDAL.LookupNodeName(Convert.ToInt64(id));
        }
        #endregion

        #region INetflowFilter Members


        public bool IsViewDefinition
        {
            get { return true; }
        }

        #endregion
    }
}
