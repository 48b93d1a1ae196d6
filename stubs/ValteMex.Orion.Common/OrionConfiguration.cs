// Stand-in for the platform's ValteMex.Orion.Common.OrionConfiguration (the maker's platform, not available).
// The connection string comes from the environment variable ORION_CONNECTION_STRING, else from the
// appSettings key "OrionConnectionString" of the running program's .config file.
using System;
using System.Configuration;

namespace ValteMex.Orion.Common
{
    public static partial class OrionConfiguration
    {
        public const string ConnectionStringVariable = "ORION_CONNECTION_STRING";
        public const string ConnectionStringSetting = "OrionConnectionString";

        public static string ConnectionString
        {
            get
            {
                string value = Environment.GetEnvironmentVariable(ConnectionStringVariable);
                if (string.IsNullOrEmpty(value))
                    value = ConfigurationManager.AppSettings[ConnectionStringSetting];
                return value ?? string.Empty;
            }
        }

        /// <summary>A demo server is named by the appSettings key "OrionIsDemoServer".</summary>
        public static bool IsDemoServer
        {
            get
            {
                bool value;
                return bool.TryParse(ConfigurationManager.AppSettings["OrionIsDemoServer"], out value) && value;
            }
        }
    }
}
