// Stand-in for the platform's discovery lookups (the maker's platform, not available). The platform's table of
// interface-type names is not here and 007 does not name it: this plain stand-in knows no name, so every type is
// shown without one.
namespace ValteMex.Orion.Core.Common.DALs
{
    public static class DiscoveryDatabaseDAL
    {
        public static string GetInterfaceTypeDescription(int interfaceType)
        {
            return string.Empty;
        }
    }
}
