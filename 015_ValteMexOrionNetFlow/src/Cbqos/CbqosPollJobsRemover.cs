/*
 * Removes every CBQoS poll job on the current engine by building a PollJobManager and calling its
 * RemoveAllPollJobs. Only the job scheduler factory comes from the service container. The
 * requests, node provider, serializer, results listener, DAL and job factory are built fresh on
 * each call, so nothing is kept between calls.
 */
using ValteMex.Logging;
using ValteMex.Orion.NetFlow.DAL;
using ValteMex.Orion.NetFlow.Interfaces;
using ValteMex.Orion.NetFlow.JobEngineSupport;
using ValteMex.Orion.NetFlow.SNMP;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal static class CbqosPollJobsRemover
    {
        private static Log log = new Log();

        internal static void RemoveAllPollJobs(ServiceContainer container, IEngineHelper engineHelper)
        {
            log.InfoFormat("Removing all poll jobs on engine ID: {0}", engineHelper.CurrentEngineID);
            var requests = new SnmpCbqosRequests();
            var nodeProvider = new NpmNodeProvider();
            var serializer = new SnmpJobResultsFileSerializer();
            var resultsListener = new PollingJobsEventsCbqosV2(serializer, engineHelper);

            var dal = new CBQoSDAL();
            var factory = new CbqosPollJobFactory(resultsListener, requests, nodeProvider);
            var scheduler = container.GetService<IJobSchedulerFactory>();
            var manager = new PollJobManager(scheduler, factory, dal, engineHelper);

            manager.RemoveAllPollJobs();
            log.InfoFormat("All jobs removed.");
        }
    }
}
