// Stand-in for the platform web framework's ValteMex.Orion.Web.BaseProfilePlugin (the maker's platform,
// not available): a module's part of the account profile; the profile provider calls it for the module's
// properties.
using System.Configuration;

namespace ValteMex.Orion.Web
{
    public abstract class BaseProfilePlugin
    {
        public abstract string ModuleID { get; }

        public abstract SettingsPropertyValueCollection DoGetProperties(string username, SettingsPropertyCollection props);

        protected abstract void DoSetProperties(string username, SettingsPropertyValueCollection props);

        public void SetProperties(string username, SettingsPropertyValueCollection props)
        {
            DoSetProperties(username, props);
        }
    }
}
