/*
 * Turns the CBQoS configuration rows of a node interface into policy objects, one per policy name,
 * each holding the class maps read from its rows with their hourly and daily rates and
 * percentages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Web.DALInterfaces;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Orion.Common;
using ValteMex.Netflow.Web.Utility.CBQosInformations;
using ValteMex.Netflow.Web.Utility.ResourceCacheManager;

namespace ValteMex.Netflow.Web.DAL
{
    public class CBQoSDAL : ICBQoSDAL
    {
        public IEnumerable<CBQoSPolicy> GetCBQoSConfigurationDetails(int nodeId, int interfaceId, int policyId)
        {
            Dictionary<string, CBQoSPolicy> policies = new Dictionary<string, CBQoSPolicy>();

            DataSet dataSet = Netflow.Reporting.ReportingDAL.CBQoSDAL.GetCBQoSConfigurationDetails(nodeId, interfaceId, policyId);
            // No table or no rows yields an empty array rather than null.
            if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                return new CBQoSPolicy[0];
            }

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                string name = row["PolicyName"].ToString();
                string direction = row["Direction"].ToString();

                CBQoSPolicy policy;
                // Rows with the same policy name share one policy object, whose direction comes
                // from the first such row.
                if (!policies.TryGetValue(name, out policy))
                {
                    policy = new CBQoSPolicy(name, ParseDirection(direction));
                    policies.Add(name, policy);
                }

                // Columns are read by name. PolicyID is the ID of the class map's row in its
                // policy, so it is stored as the class ID.
                policy.Classes.Add(new CBQoSClass(row["ClassMapName"].ToString())
                {
                    ClassId = Convert.ToInt32(row["PolicyID"]),
                    LastHourRate = new ValteMex.Orion.Web.DisplayTypes.BitsPerSecond(Convert.ToDouble(row["LastHourRate"])),
                    LastDayRate = new ValteMex.Orion.Web.DisplayTypes.BitsPerSecond(Convert.ToDouble(row["LastDayRate"])),
                    LastHourRatePerc = Convert.ToDouble(row["LastHourRatePerc"]),
                    LastDayRatePerc = Convert.ToDouble(row["LastDayRatePerc"])
                });
            }

            // Policies are returned as the dictionary's value collection, whose order is not
            // defined.
            return policies.Values;
        }

        /// <summary>
        /// Maps only the exact, case-sensitive text "output" to Output; any other value, including
        /// an empty string, becomes Input.
        /// </summary>
        private static CBQoSPolicy.PolicyDirection ParseDirection(string policyDirection)
        {
            if (policyDirection == "output")
                return CBQoSPolicy.PolicyDirection.Output;

            return CBQoSPolicy.PolicyDirection.Input;
        }
    }
}
