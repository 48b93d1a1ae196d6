/*
 * Rebuilds the plugin results of each scheduled discovery result by running every loaded
 * IScheduledResultConvertor over it, in the order DiscoveryHelper.GetOrderedDiscoveryPlugins
 * returns them. The internal constructor takes a prepared convertor list instead of querying the
 * plugins. Each convertor's output replaces any existing plugin result of the same runtime type.
 * Afterwards every plugin result of that result is stamped with its ProfileID. The input list is
 * changed in place and returned.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;

namespace ValteMex.Orion.Core.Discovery.BL
{
    public class ScheduledDiscoveryResultConvertor
    {
        private readonly List<IScheduledResultConvertor> loadedConvertors;

        public ScheduledDiscoveryResultConvertor()
        {
            loadedConvertors = DiscoveryHelper.GetOrderedDiscoveryPlugins().OfType<IScheduledResultConvertor>().ToList();
        }

        internal ScheduledDiscoveryResultConvertor(List<IScheduledResultConvertor> convertors)
        {
            loadedConvertors = convertors;
        }

        public List<DiscoveryResult> ConvertScheduledDiscoveryResults(List<DiscoveryResult> scheduledResults)
        {
            List<IScheduledResultConvertor> convertors = loadedConvertors;
            foreach (DiscoveryResult result in scheduledResults)
            {
                foreach (IScheduledResultConvertor convertor in convertors)
                {
                    DiscoveryPluginResultBase newRes = convertor.CreatePluginResultFromOldDiscoveryResult(result);

                    newRes.PluginTypeName = convertor.GetType().FullName;

                    // Only results whose runtime type differs from the new one are kept, so
                    // converting twice leaves one result per type rather than duplicates.
                    var previousResults = result.PluginResults.Where(item => item.GetType() != newRes.GetType()).ToList();
                    result.PluginResults.Clear();
                    previousResults.ForEach(result.PluginResults.Add);

                    result.PluginResults.Add(newRes);
                }
                // This runs after all convertors, so kept older results get the profile id as well
                // as new ones.
                int profileId = result.ProfileID;
                result.PluginResults.ForEach((item) => item.ProfileId = profileId);
            }

            return scheduledResults;
        }
    }
}
