/*
 * Fetches an account's node and interface limitations and tests whether a node or interface id
 * matches a limitation where-clause.
 */
using System.Collections.Generic;

namespace ValteMex.Netflow.Reporting
{
    public interface ILimitationsDAL
    {
        bool TryGetLimitationsForAccount(string accountName, out IList<string> nodeLimitations, out IList<string> interfaceLimitations);

        bool IsElementContainedInLimitations(NetworkElementType elementType, int elementId, string limitationsWhereClause);
    }
}
