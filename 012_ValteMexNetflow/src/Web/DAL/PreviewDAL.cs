/*
 * Builds short preview identifier strings for NetFlow views, each made of a prefix code and, in
 * most cases, a filter for one monitored interface. Most public methods start from
 * GetTopNetflowSourceID, which turns the view limitation into a query through
 * BuildTopNetflowSourceQuery and takes the enabled NetFlow source interface with the latest
 * LastTime. Some methods then read a sample value from the database, such as a conversation,
 * endpoint, country, domain or IP address group, and most of these use a fixed default when no row
 * comes back. The others use hard-coded values. If the source lookup throws, the request is
 * redirected to an error page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ValteMex.Netflow.Reporting;
using System.Web;
using ValteMex.Orion.Web;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Web.DAL
{
    internal partial class PreviewDAL
    {
        /// <summary>
        /// Prefers QoS data: it takes one interface and CMID whose policy has the open-ended end
        /// date and whose stats carry the latest StartDate in cbQoSStats. The top NetFlow source is
        /// looked up only when no such row exists.
        /// </summary>
        public static string GetPreviewCBQoS(ValteMex.Orion.Web.Limitation viewLim)
        {
            string query = @"SELECT TOP 1 InterfaceID, CMID 
                            FROM cbQoSPolicy P JOIN cbQoSStats s ON p.PolicyID=s.PolicyID
                            WHERE p.EndDate=CONVERT(datetime,'01.01.9999',104) 
	                            AND s.StartDate = (SELECT MAX(StartDate) FROM cbQoSStats)";
            SqlCommand cmd = SqlHelper.GetTextCommand(query);

            using (IDataReader dr = SqlHelper.ExecuteReader(cmd))
            {
                if (dr.Read())
                {
                    // For example, CMID 5 and interface 12 give "CCM:5;I:12".
                    return string.Format("CCM:{0};I:{1}", dr["CMID"], dr["InterfaceID"]);
                }
                // Without QoS data, the fixed CMID 1 is combined with the top source's filter.
                return string.Format("CCM:1;{0}", GetTopNetflowSourceID(viewLim).FilterID);
            }
        }

        /// <summary>
        /// Uses the fixed value 80 with the top source's filter and makes no further database
        /// lookup.
        /// </summary>
        public static string GetPreviewApplication(ValteMex.Orion.Web.Limitation viewLim)
        {
            return string.Format("NA:80;{0}", GetTopNetflowSourceID(viewLim).FilterID);
        }

        /// <summary>
        /// Samples one conversation on the top source's interface, in either direction, from the
        /// per-node view NetflowDetail_{NodeID}. The view is queried only if it exists.
        /// </summary>
        public static string GetPreviewConversation(ValteMex.Orion.Web.Limitation viewLim)
        {
            InterfaceFilter sourceFilter = GetTopNetflowSourceID(viewLim);
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    // The node ID is formatted into the view name because object names cannot be
                    // passed as parameters. The interface ID goes in as the @Interface parameter.
                    string query = String.Format(@"
IF EXISTS (select * from dbo.sysobjects where id = OBJECT_ID(N'[dbo].NetflowDetail_{0}') AND OBJECTPROPERTY(id, N'IsView') = 1) 
BEGIN --Exists
    SELECT TOP 1 SourceIPSort, DestIPSort FROM NetflowDetail_{0}
    WHERE InterfaceIDRx = @Interface OR InterfaceIDTx = @Interface
END", sourceFilter.NodeID);
                    cmd.CommandText = query;
                    cmd.Parameters.AddWithValue("@Interface", sourceFilter.InterfaceID);

                    // These defaults stay when the view is missing or has no matching row. The
                    // result is then "NC:127000000001-127000000002;" followed by the filter.
                    Int64 sourceIPSort = 127000000001L;
                    Int64 destIPSort = 127000000002L;

                    SqlDataReader dr = cmd.ExecuteReader();
                    // When the IF EXISTS branch does not run, the batch returns no rows, so Read
                    // returns false and the defaults are kept.
                    if (dr != null)
                    using (dr)
                    {
                        if (dr.Read())
                        {
                            // GetInt64 needs both columns to hold non-null bigint values.
                            sourceIPSort = dr.GetInt64(dr.GetOrdinal("SourceIPSort"));
                            destIPSort = dr.GetInt64(dr.GetOrdinal("DestIPSort"));
                        }
                    }

                    return string.Format("NC:{0}-{1};{2}", sourceIPSort, destIPSort, sourceFilter.FilterID);
                }
            }
        }

        /// <summary>
        /// Reads the pre-DNS country code of the IP address whose post-DNS cache entry expires
        /// last. "--" is used when the query returns no row.
        /// </summary>
        public static string GetPreviewCountry(ValteMex.Orion.Web.Limitation viewLim)
        {
            InterfaceFilter sourceFilter = GetTopNetflowSourceID(viewLim);
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = @"SELECT CountryCode FROM FlowCorrelationPreDNS
                                        WHERE FlowCorrelationPreDNS.IPAddressSort = 
                                        (SELECT TOP 1 IPAddressSort FROM FlowCorrelationPostDNS
                                        ORDER BY CacheExpiration DESC)";
                    object val = cmd.ExecuteScalar();

                    return string.Format("NL1:{0};{1}", val ?? "--", sourceFilter.FilterID);
                }
            }
        }

        /// <summary>
        /// Takes the domain from the post-DNS cache entry with the latest expiration, skipping
        /// domains that are blank after left-trimming. "No.Data" is used when there is no such
        /// entry.
        /// </summary>
        public static string GetPreviewDomain(ValteMex.Orion.Web.Limitation viewLim)
        {
            InterfaceFilter sourceFilter = GetTopNetflowSourceID(viewLim);
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = "SELECT TOP 1 Domain FROM FlowCorrelationPostDNS WHERE ltrim(Domain)<>'' ORDER BY CacheExpiration DESC";

                    object domainName = cmd.ExecuteScalar();

                    return string.Format("ND:{0};{1}", domainName ?? "No.Data", sourceFilter.FilterID);
                }
            }
        }

        /// <summary>
        /// Uses the same view existence check as the conversation preview, but samples only the
        /// destination sort value.
        /// </summary>
        public static string GetPreviewEndpoint(ValteMex.Orion.Web.Limitation viewLim)
        {
            InterfaceFilter sourceFilter = GetTopNetflowSourceID(viewLim);
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    string query = String.Format(@"
IF EXISTS (select * from dbo.sysobjects where id = OBJECT_ID(N'[dbo].NetflowDetail_{0}') AND OBJECTPROPERTY(id, N'IsView') = 1) 
BEGIN --Exists
    SELECT TOP 1 DestIPSort FROM NetflowDetail_{0}
    WHERE InterfaceIDRx = @Interface OR InterfaceIDTx = @Interface
END", sourceFilter.NodeID);
                    cmd.CommandText = query;
                    cmd.Parameters.AddWithValue("@Interface", sourceFilter.InterfaceID);
                    // ExecuteScalar returns the first column of the first row, or null when there
                    // are no rows or the view is missing; null selects the default below.
                    object val = cmd.ExecuteScalar();

                    return string.Format("NE:{0};{1}", val ?? "127000000001", sourceFilter.FilterID);
                }
            }
        }

        /// <summary>
        /// Only "N" is put before the filter ID, with no colon or value.
        /// </summary>
        public static string GetPreviewInterface(ValteMex.Orion.Web.Limitation viewLim)
        {
            return string.Format("N{0}", GetTopNetflowSourceID(viewLim).FilterID);
        }

        /// <summary>
        /// Uses the node ID instead of the filter.
        /// </summary>
        public static string GetPreviewNode(ValteMex.Orion.Web.Limitation viewLim)
        {
            return string.Format("NN:{0}", GetTopNetflowSourceID(viewLim).NodeID);
        }

        /// <summary>
        /// Uses the fixed value 6 with the top source's filter.
        /// </summary>
        public static string GetPreviewProtocol(ValteMex.Orion.Web.Limitation viewLim)
        {
            return string.Format("NP:6;{0}", GetTopNetflowSourceID(viewLim).FilterID);
        }

        /// <summary>
        /// Takes the first IP address group row the server returns, with no ORDER BY.
        /// </summary>
        public static string GetPreviewIPAddressGroup(ValteMex.Orion.Web.Limitation viewLim)
        {
            InterfaceFilter sourceFilter = GetTopNetflowSourceID(viewLim);
            using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.CommandText = "SELECT TOP 1 IPAddressGroupID FROM IPAddressGroups ";

                // With no groups, ExecuteScalar gives null, which string.Format writes as empty,
                // for example "NG:;" followed by the filter.
                return string.Format("NG:{0};{1}", cmd.ExecuteScalar(), sourceFilter.FilterID); 
            }
        }

        /// <summary>
        /// Uses the fixed value 1 with the top source's filter.
        /// </summary>
        public static string GetPreviewTypeOfService(ValteMex.Orion.Web.Limitation viewLim)
        {
            return string.Format("NTS:1;{0}", GetTopNetflowSourceID(viewLim).FilterID);
        }

        /// <summary>
        /// Runs the built query and wraps the returned interface ID as "I:{id}" in an
        /// InterfaceFilter. Any exception from opening the connection, running the query or the
        /// InterfaceFilter constructor leads to the redirect below.
        /// </summary>
        private static InterfaceFilter GetTopNetflowSourceID(ValteMex.Orion.Web.Limitation viewLim)
        {
            InterfaceFilter sourceFilter = null;

            try
            {
                using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = BuildTopNetflowSourceQuery(viewLim);
                    object val = cmd.ExecuteScalar();
                    sourceFilter = new InterfaceFilter(string.Format("I:{0}", val));
                }
            }
            catch(Exception)
            {
                string resultMessage =
                    " It is requeried to have some NetFlow traffic data gathered to preview NetFlow views. Currently, you are not gathering NetFlow traffic data. You need to select NetFlow sources to monitor. NetFlow sources can always be edited by clicking Admin - NTA Settings, and then clicking Edit in the NetFlow Sources section of the page.";
                // Passing true ends the current response, which in ASP.NET aborts the request
                // thread, so the return below is not reached after a redirect.
                HttpContext.Current.Response.Redirect(string.Format("/Orion/TrafficAnalysis/PreviewError.aspx?Message={0}", resultMessage), true);
            }
            return sourceFilter;
        }

        /// <summary>
        /// Turns the view's limitation into a query for one enabled NetFlow source, most recently
        /// active first. Interface limits take precedence over node limits. With a null limitation
        /// or any other table type, any enabled source can be picked.
        /// </summary>
        private static string BuildTopNetflowSourceQuery(ValteMex.Orion.Web.Limitation viewLim)
        {
            string[] nodeIDs = new string[0];
            string[] interfaceIDs = new string[0];
            if(viewLim != null)
            {
                if (viewLim.Type.TableName.Equals("Nodes"))
                {
                    //Nodes
                    string[] nodeIDsList = viewLim.GetNetObjectIDs();
                    nodeIDs = new string[nodeIDsList.Length];
                    for (int i = 0; i < nodeIDsList.Length; i++)
                    {
                        long nodeID;
                        // Drops the first two characters of each net object ID before parsing, so
                        // "N:15" gives "15". Unparsable IDs become "0", which keeps every entry a
                        // plain number before it is joined into the SQL. IDs shorter than two
                        // characters make Substring throw.
                        nodeIDs[i] = long.TryParse(nodeIDsList[i].Substring(2), out nodeID) ? nodeID.ToString() : "0";
                    }
                }
                else if (viewLim.Type.TableName.Equals("Interfaces"))
                {
                    //Interfaces
                    string[] interfaceIDsList = viewLim.GetNetObjectIDs();
                    interfaceIDs = new string[interfaceIDsList.Length];
                    for (int i = 0; i < interfaceIDsList.Length; i++)
                    {
                        long interfaceID;
                        // Interface IDs are parsed the same way as node IDs above.
                        interfaceIDs[i] = long.TryParse(interfaceIDsList[i].Substring(2), out interfaceID) ? interfaceID.ToString() : "0";
                    }
                }
            }

            StringBuilder queryTemplate = new StringBuilder();
            queryTemplate.Append("SELECT TOP 1 NetflowSources.InterfaceID FROM NetflowSources ");

            // For example, interface IDs 4 and 9 produce "SELECT TOP 1 NetflowSources.InterfaceID
            // FROM NetflowSources  WHERE InterfaceID IN (4,9)  AND NetflowSources.Enabled=1  ORDER
            // BY NetflowSources.LastTime DESC".
            if (interfaceIDs.Length > 0)
            {
                // if specific interface selected, just select an enabled interface from them
                queryTemplate.AppendFormat(" WHERE InterfaceID IN ({0}) ", string.Join(",", interfaceIDs));
                queryTemplate.Append(" AND NetflowSources.Enabled=1 ");
            }
            else if(nodeIDs.Length > 0)
            {
                // if interfaces not selected, but nodes selected, select any enabled interface from the selected nodes
                queryTemplate.Append(" INNER JOIN Interfaces ON NetflowSources.InterfaceID = Interfaces.InterfaceID ");
                queryTemplate.AppendFormat(" WHERE Interfaces.NodeID IN ({0}) ", string.Join(",", nodeIDs));
                queryTemplate.Append(" AND NetflowSources.Enabled=1 ");
            }
            else
            {
                // select any enabled interface
                queryTemplate.Append(" WHERE NetflowSources.Enabled=1 ");
            }
            // Sorting newest LastTime first makes TOP 1 pick the most recently active source in
            // every branch.
            queryTemplate.Append(" ORDER BY NetflowSources.LastTime DESC ");

            return queryTemplate.ToString();
        }
    }
}
