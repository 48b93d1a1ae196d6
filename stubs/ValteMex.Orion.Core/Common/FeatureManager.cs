// Stand-in for the platform's licensed-feature manager (the maker's platform, not available). Features come
// from the platform's licences; the licensing stand-in refuses them all, so no feature is allowed.
namespace ValteMex.Orion.Core.Common
{
    public class FeatureManager
    {
        public bool AllowInterfaces
        {
            get { return false; }
        }
    }
}
