/*
 * Reads an account's node and interface limitation WHERE clauses from a stored procedure, and
 * tests whether one node or interface id passes such a clause. Both methods catch every exception,
 * log its message at error level and return false. On failure TryGetLimitationsForAccount also
 * sets both lists to null. In IsElementContainedInLimitations, a database error and an element
 * that does not match return the same false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    public class LimitationsDAL : ILimitationsDAL
    {
        protected static readonly Log log = new Log();

        /// <summary>
        /// Retrieves the Node and Interface limitations for the specified account.
        /// </summary>
        /// <param name="accountName">A string that represents the account name for which the limitations are to be retrieved</param>
        /// <param name="nodeLimitations">With successful completion, an IList of strings containing the node limitation WHERE clauses</param>
        /// <param name="interfaceLimitations">With successful completion, an IList of strings containing the interface limitation WHERE clauses</param>
        /// <returns>A bool</returns>
        public bool TryGetLimitationsForAccount(string accountName, out IList<string> nodeLimitations, out IList<string> interfaceLimitations)
        {
            // The lists are created first so both out parameters are assigned on every path; the
            // catch block replaces them with null.
            nodeLimitations = new List<string>();
            interfaceLimitations = new List<string>();

            try
            {
                using (SqlCommand cmd = SqlHelper.GetStoredProcCommand("dbo.swsp_LimitationsGetLimitationsForAccount"))
                {
                    cmd.Parameters.AddWithValue("@AccountName", accountName);
                    using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            // Column 0 holds the entity type and column 1 holds the clause text.
                            string entityType = DatabaseFunctions.GetString(reader, 0);
                            string limitationText = DatabaseFunctions.GetString(reader, 1);

                            // Rows with an empty clause are skipped, so they add nothing to either
                            // list.
                            if (limitationText.Length == 0)
                            {
                                continue;
                            }

                            // The entity type is compared without regard to case. Rows whose type
                            // is neither "Nodes" nor "Interfaces" are ignored.
                            if (string.Compare(entityType, "Nodes", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                nodeLimitations.Add(limitationText);
                            }
                            else if (string.Compare(entityType, "Interfaces", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                interfaceLimitations.Add(limitationText);
                            }
                        }
                        // Returns true even when the procedure returns no rows, in which case both
                        // lists are empty.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Caught exception in TryGetLimitationsForAccount() : \"{0}\".", ex.Message);
                nodeLimitations = null;
                interfaceLimitations = null;
                return false;
            }
        }

        public bool IsElementContainedInLimitations(NetworkElementType elementType, int elementId, string limitationsWhereClause)
        {
            string queryString;
            try
            {
                switch (elementType)
                {
                    case NetworkElementType.Node:
                        // The clause is appended straight after the id condition, so it must be
                        // empty or begin with a connector such as AND.
                        queryString = string.Format("select 1 from Nodes where NodeId = @ElementId {0}", limitationsWhereClause);
                        break;

                    case NetworkElementType.Interface:
                        queryString = string.Format("select 1 from Interfaces where InterfaceId = @ElementId {0}", limitationsWhereClause);
                        break;

                    default:
                        // This exception is caught by the handler below, so an unknown element
                        // type is logged and the method returns false.
                        throw new ArgumentException("Unknown element type.", "elementType");
                }

                using (SqlCommand cmd = SqlHelper.GetTextCommand(queryString))
                {
                    cmd.Parameters.AddWithValue("@ElementId", elementId);

                    object o = SqlHelper.ExecuteScalar(cmd);

                    // ExecuteScalar yields null when no row matches; a DBNull first column is also
                    // counted as no match.
                    if ((o != null) && (!Convert.IsDBNull(o)))
                    {
                        // we found the node with the limitation filters applied
                        return true;
                    }
                    else //no results, limitations did not match
                    {
                        return false;
                    }
                } // using (SqlCommand cmd = SqlHelper.GetTextCommand(queryString))

            }
            catch (Exception ex)
            {
                log.ErrorFormat("Caught exception in IsElementContainedInLimitations() : \"{0}\".", ex.Message);
            }

            return false;
        }
    }
}
