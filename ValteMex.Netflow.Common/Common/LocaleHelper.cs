using System.Configuration;
using System.Globalization;
using System.Threading;

namespace ValteMex.Netflow.Common
{
    /// <summary>
    /// Gives threads the user-interface culture the program is configured for (appSettings key
    /// "UICulture"); without one, a thread keeps its own.
    /// </summary>
    public static class LocaleHelper
    {
        public static void UseUICultureFromConfiguration(Thread thread)
        {
            string culture = ConfigurationManager.AppSettings["UICulture"];
            if (!string.IsNullOrEmpty(culture))
                thread.CurrentUICulture = new CultureInfo(culture);
        }
    }
}
