// Stand-in for the platform's licensed-feature manager as seen from another service (the maker's platform, not
// available). The licensing stand-in refuses every feature, so no feature is allowed.
namespace ValteMex.Orion.Core.Common
{
    public class RemoteFeatureManager
    {
        public bool AllowInterfaces
        {
            get { return false; }
        }
    }
}
