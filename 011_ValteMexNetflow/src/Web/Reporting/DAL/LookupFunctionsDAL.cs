/*
 * Resolves node and interface IDs to captions or to their parent node ID. Each lookup adds the
 * numeric ID to the SWQL text and runs it through one scalar helper. That helper logs any query
 * failure and returns null, so a failed query looks the same as a missing row.
 */
using System;
using ValteMex.Logging;

namespace ValteMex.Netflow.Web.Reporting.DAL
{
    public class LookupFunctionsDAL
    {
        private static Log myLog = new Log();

        #region Lookup Functions
        /// <summary>
        /// A null or empty caption falls back to a generated name. For example, NodeID 42 with no
        /// matching row returns "Node 42".
        /// </summary>
        public static string LookupNodeName(Int64 NodeID)
        {
            string sSQl = " SELECT Caption FROM Orion.Nodes WHERE NodeID=" + NodeID;
            string sReturn = (string)GetDBScalar(sSQl);
            if (String.IsNullOrEmpty(sReturn))
            {
                return "Node " + NodeID.ToString();
            }
            else
            {
                return sReturn;
            }
        }

        public static string LookupInterfaceName(Int64 interfaceID)
        {
            string sSQl = "SELECT Caption from Orion.NPM.Interfaces WHERE InterfaceID=" + interfaceID;
            // A missing row or failed query gives an empty string, not null, because
            // Convert.ToString maps a null object to String.Empty.
            return Convert.ToString(GetDBScalar(sSQl));
        }

        public static Int64 LookupNodeIDFromInterfaceID(Int64 interfaceID)
        {
            string sSQl = "SELECT NodeID FROM Orion.NPM.Interfaces WHERE InterfaceID=" + interfaceID;
            // A missing row or failed query yields 0, since Convert.ToInt64 turns a null object
            // into zero.
            return Convert.ToInt64(GetDBScalar(sSQl));
        }
        #endregion Lookup Functions

        private static object GetDBScalar(string swql)
        {
            try
            {
                return SWISHelper.ExecuteScalar(swql);
            }
            catch (Exception ex)
            {
                // Newlines are stripped from the query so each log entry stays on a single line.
                myLog.DebugFormat("Caught exception in GetDBScalar.  Query: \"{0}\", message: \"{1}\"", swql.Replace("\n", String.Empty), ex.Message);
                return null;
            }
        }
    }
}
