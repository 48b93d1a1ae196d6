// Stand-in for the configuration wizard host's settings (the maker's wizard, not available): where the product
// is installed (ApplicationPath ends with a path separator), the web site folder and the database to configure.
namespace ValteMex.ConfigurationWizard.Common
{
    public class ConfigurationInfo
    {
        public string ApplicationPath { get; set; }
        public bool ReconfigureDatabase { get; set; }
        public WebsiteInfo Website { get; } = new WebsiteInfo();
        public DatabaseInfo Database { get; } = new DatabaseInfo();
    }

    public class WebsiteInfo
    {
        public string Folder { get; set; }
    }

    public class DatabaseInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string User { get; set; }
        public string UserPassword { get; set; }
        public bool UseSQLSecurity { get; set; }
    }
}
