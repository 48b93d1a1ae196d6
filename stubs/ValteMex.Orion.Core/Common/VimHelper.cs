// Stand-in for the platform's virtual-infrastructure helper (the maker's platform, not available): VMware
// polling is available when the VIM module is installed.
namespace ValteMex.Orion.Core.Common
{
    public static class VimHelper
    {
        public static bool VMwarePollingAvailable
        {
            get { return ModulesCollector.GetModuleVersion("VIM") != null; }
        }
    }
}
