using System.Collections.Generic;

using ValteMex.Netflow.Web.Utility.CBQosInformations;

namespace ValteMex.Netflow.Web.DALInterfaces
{
    /// <summary>
    /// Interface for the Cisco Class Based Quality Of Service Data Access Layer (DAL)
    /// </summary>
    internal interface ICBQoSDAL
    {
        /// <summary>
        /// All three ids narrow which policy details are returned.
        /// </summary>
        IEnumerable<CBQoSPolicy> GetCBQoSConfigurationDetails(int nodeId, int interfaceId, int policyId);
    }
}
