// Stand-in for the platform's contract of a discovery plug-in that keeps results per profile (the maker's
// platform, not available).
namespace ValteMex.Orion.Discovery.Contract.DiscoveryPlugin
{
    public interface IResultManagement
    {
        void DeleteResultsForProfile(int profileID);
    }
}
