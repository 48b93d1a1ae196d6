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
            // Policies are grouped by name, so rows sharing a policy name are merged into one
            // policy and keep the direction of the first row seen.
            Dictionary<string, CBQoSPolicy> policies = new Dictionary<string, CBQoSPolicy>();

            DataSet dataSet = Netflow.Reporting.ReportingDAL.CBQoSDAL.GetCBQoSConfigurationDetails(nodeId, interfaceId, policyId);
            // An empty result set or table yields an empty array instead of an empty dictionary
            // view.
            if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                return new CBQoSPolicy[0];
            }

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                string name = row[1].ToString();
                string direction = row[2].ToString();

                CBQoSPolicy policy;
                if (!policies.TryGetValue(name, out policy))
                {
                    policy = new CBQoSPolicy(name, ParseDirection(direction));
                    policies.Add(name, policy);
                }

                // Columns are read by position, so the query's column order must stay fixed; only
                // PolicyID is read by name and is stored as the class ID.
                policy.Classes.Add(new CBQoSClass(row[4].ToString())
                {
                    ClassId = Convert.ToInt32(row["PolicyID"]),
                    LastHourRate = new ValteMex.Orion.Web.DisplayTypes.BitsPerSecond(Convert.ToDouble(row[9])),
                    LastDayRate = new ValteMex.Orion.Web.DisplayTypes.BitsPerSecond(Convert.ToDouble(row[10])),
                    LastHourRatePerc = Convert.ToDouble(row[11]),
                    LastDayRatePerc = Convert.ToDouble(row[12])
                });
            }

            return policies.Values;
        }

        private static CBQoSPolicy.PolicyDirection ParseDirection(string policyDirection)
        {
            // The match is exact and case-sensitive; any other value, including "Output" or empty,
            // is treated as Input.
            if (policyDirection == "output")
                return CBQoSPolicy.PolicyDirection.Output;

            return CBQoSPolicy.PolicyDirection.Input;
        }
    }
}
