/*
 * Turns one node's SNMP job results into a CbqosResult and writes batches of results to the CBQoS
 * data layer. ProcessResults first checks that the config index request succeeded. It then hands
 * the results and the shared request set to CbqosResultBuilder, telling it whether the job was the
 * single-request availability job. FlushResult is a separate storage step for results gathered
 * elsewhere.
 */
using System;
using ValteMex.Logging;
using ValteMex.Orion.Core.Jobs2;
using ValteMex.Orion.NetFlow.DAL;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosResultProcessor : ICbqosResultProcessor
    {
        private static readonly Log Log = new Log();

        private readonly SnmpCbqosRequests _requests;
        private readonly ICbqosDAL _cbqosDal;
        private readonly CbqosResultBuilder _resultBuilder;

        public CbqosResultProcessor(SnmpCbqosRequests requests, ICbqosDAL cbqosDal)
        {
            _requests = requests;
            _cbqosDal = cbqosDal;
            _resultBuilder = new CbqosResultBuilder();
        }

        /// <summary>
        /// Null results throw. An empty result list, a node without CBQoS support and a null built
        /// result all return null, so callers must treat null as nothing to store.
        /// </summary>
        public CbqosResult ProcessResults(int nodeId, SnmpJobResults results)
        {
            if (results == null)
            {
                Log.ErrorFormat("Results were null for nodeId = {0}", nodeId);
                throw new ArgumentNullException("results");
            }

            Log.InfoFormat("Processing {0} results for nodeID: {1}", results.Results.Count, nodeId);

            if (results.Results.Count == 0)
            {
                Log.WarnFormat("Results had a zero count for nodeId = {0}", nodeId);
                return null;
            }

            if (!IsCbqosSupported(results))
            {
                Log.DebugFormat("Results indicated that CBQoS isn't supported for nodeId = {0}", nodeId);
                return null;
            }

            var cbqosResult =
                _resultBuilder.BuildResult(nodeId, _requests, results, IsAvailabilityJob(results));

            if (cbqosResult == null)
            {
                Log.DebugFormat("cbqosResult was null or IsEmpty for nodeId = {0}", nodeId);
                return null;
            }

            return cbqosResult;
        }

        /// <summary>
        /// The whole batch goes to the data layer in one call; a null array throws, while an empty
        /// array is passed through.
        /// </summary>
        public void FlushResult(CbqosResult[] result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            _cbqosDal.CollectData(result);
        }

        /// <summary>
        /// CBQoS counts as supported only when the config index request's result is present,
        /// succeeded, and returned at least one OID whose first value is non-null.
        /// </summary>
        public bool IsCbqosSupported(SnmpJobResults results)
        {
            if (results == null || results.Results == null)
                return false;

            var configIndexResult =
                results.Results.Find(result => result.RequestID == _requests.ConfigIndexRequest.RequestID);

            return configIndexResult != null
                   && configIndexResult.ResultType == SnmpResultType.Success
                   && configIndexResult.OIDs.Count > 0
                   && configIndexResult.OIDs[0].Value != null;
        }

        /// <summary>
        /// A job with exactly one request result is treated as the availability job; any other
        /// count, including zero, is treated as full polling.
        /// </summary>
        public bool IsAvailabilityJob(SnmpJobResults results)
        {
            return results.Results.Count == 1;
        }
    }
}
