// Stand-in for the platform's ValteMex.Orion.Common.Modes (the maker's platform, not available): the platform's
// run modes; this machine has none to refresh.
namespace ValteMex.Orion.Common
{
    public static class Modes
    {
        public static void Refresh()
        {
        }
    }
}
