// Stand-in for the platform's discovery-profile store contract (the maker's platform, not available).
using System.Collections.Generic;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Common
{
    public interface IDiscoveryDAL
    {
        int CreateNewConfiguration(DiscoveryConfiguration configuration, out List<int> affectedCredentials);
        DiscoveryConfiguration GetDiscoveryConfiguration(int profileID);
        List<int> StoreDiscoveryConfiguration(DiscoveryConfiguration configuration);
        List<int> GetAllProfileIDs();
    }
}
