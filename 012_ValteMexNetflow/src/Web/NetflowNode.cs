/*
 * Represents a NetFlow node object, built either from a data reader row or from a net object ID of
 * the form "NN:<NodeID>" plus optional filter parts. The string constructor validates the prefix,
 * builds the filter collection from the ID, and loads the node's columns from the Nodes table. The
 * static methods list every node that owns at least one enabled NetFlow source interface, creating
 * each one through the string constructor. Node-level chart SQL is not provided and throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;

using ValteMex.Logging;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Web.DAL;
using ValteMex.Orion.Common;
using ValteMex.Orion.Web;
using ValteMex.Orion.NPM.Web;

namespace ValteMex.Netflow.Web
{
    public class NetflowNode : NetflowObject
    {
        private static readonly Log _log = new Log();

        public NetflowNode(IDataReader reader)
        {
            this.InitByReader( reader );
        }

        /// <summary>
        /// Copies exactly these five columns from the current row, so any reader passed in must
        /// expose all of them.
        /// </summary>
        protected void InitByReader( IDataReader reader )
        {
            this.GetFields( reader,
                "NodeID",
                "IP_Address",
                "Caption",
                "Vendor",
                "Status" );
        }

        /// <summary>
        /// Constructs a NetflowNode from a string that can be
        /// parsed successfully by NetflowNode
        /// </summary>
        /// <param name="netObjectId">Object ID returned by GetNetObjectID</param>
        public NetflowNode( string netObjectId )
        {
            // Both ':' and ';' separate parts. For example "NN:12" splits into ["NN", "12"], and
            // the second part becomes the node ID. An ID without a separator leaves split[1]
            // missing and throws IndexOutOfRangeException.
            string[] split = netObjectId.Split( new char[] { ':', ';' } );

            // The prefix check ignores case, so "nn:12" is accepted. The stored NetObjectID keeps
            // the caller's original casing.
            if( split[ 0 ].ToUpperInvariant() != "NN" ) {
                throw new ArgumentException( "netObjectId was not in the proper format for NetflowNode", "netObjectId" );
            }

            // The netObjectId is correct
            base.NetObjectID = netObjectId;

            // return the one node in the Nodes table
            string selectOne = "SELECT NodeID, IP_Address, Caption, Vendor, Status FROM Nodes WHERE NodeID = @node";
            // A non-numeric second part throws FormatException here, before any filter parsing or
            // database access.
            int nodeID = int.Parse( split[ 1 ] );

            try {
                // The filter key drops the first character, so "NN:12" becomes "N:12". Any parse
                // failure is logged and rethrown as ArgumentException with the original as inner
                // exception.
                _filters = new FilterCollection( netObjectId.Substring( 1 ) );
            }
            catch (Exception ex){
                _log.Error("Failure parsing NetflowNode key: " + netObjectId, ex);
                throw new ArgumentException("Failure parsing NetObject key.", ex);                
            }

            using( SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection() ) {
                using(SqlCommand cmd = new SqlCommand(selectOne, connection)) {
                        // The node ID is sent as a parameter rather than spliced into the SQL
                        // text.
                        cmd.Parameters.AddWithValue("node", nodeID);

                        using( IDataReader reader = cmd.ExecuteReader() ) {
                            if( reader.Read() ) {
                                this.InitByReader( reader );
                            }
                            else {
                                // A node ID with no row in Nodes fails construction instead of
                                // returning a half-filled object.
                                throw new IndexOutOfRangeException(
                                    String.Format("NetFlow Node {0} is not in the Nodes table.", nodeID) );
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Lists each node once, even when several of its interfaces are enabled NetFlow sources,
        /// ordered by caption. The node ID is aliased to ID for the delegates below.
        /// </summary>
        private const string SEL_ALL_QUERY =
@"
select distinct Nodes.NodeID as ID, Nodes.Caption
from NetflowSources 
inner join Interfaces on 
    NetflowSources.InterfaceID = Interfaces.InterfaceID and
    NetFlowSources.Enabled = 1 
inner join Nodes on 
    Interfaces.NodeID = Nodes.NodeID
order by Nodes.Caption asc ";

        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            // The preview node key comes from PreviewDAL for the given limitation and is turned
            // into an object by the factory.
            return NetObjectFactory.Create(PreviewDAL.GetPreviewNode(viewLim));
        }

        public static IEnumerable<NetObject> GetAllObjects()
        {
            // Each row becomes "NN:<ID>" and goes through the string constructor, so every listed
            // node costs one more Nodes query.
            return GetNetflowObjects(SEL_ALL_QUERY, delegate( IDataReader reader ) {
                return new NetflowNode( "NN:" + Convert.ToString(reader["ID"]) );
            } );
        }

        /// <summary>
        /// Uses the same query and row mapping as GetAllObjects. Only the base helper that runs
        /// them differs.
        /// </summary>
        public static IEnumerable<NetObject> GetAllObjectsNotFiltered()
        {
            return GetNetflowObjectsNotFiltered(SEL_ALL_QUERY, delegate(IDataReader reader)
            {
                return new NetflowNode("NN:" + Convert.ToString(reader["ID"]));
            });
        }

        #region NetflowObject members

        /// <summary>
        /// Returns the stored ID unchanged, including any filter parts that followed the node ID.
        /// </summary>
        public override string UnfilteredNetObjectID
        {
            get { return base.NetObjectID; }
        }

        public override string Name
        {
            // The display name comes from the associated Node object rather than from the Caption
            // column read here.
            get { return this.Node.Name; }
        }

        /// <summary>
        /// Node-level byte, packet and visitor charts are not available; each of these three
        /// overrides throws if the base class asks for its SQL.
        /// </summary>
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
    }
}
