/*
 * Resolves an IPv4 address to a host name through DNSResolveHelper, using the global NetBIOS
 * setting.
 */
using ValteMex.Netflow.Utility;
using ValteMex.Netflow.Web.DAL;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Web.ExportToPDF.Caching;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.DAL;
using System.Web.UI;
using ValteMex.Logging;
using ValteMex.Netflow.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ValteMex.Netflow.Web.DNS
{
    internal class DnsResolver : IDnsResolver
    {
        /// <summary>
        /// The method always returns true; a failed lookup shows up only as an empty host name in
        /// the result.
        /// </summary>
        public bool Resolve(string ipAddress, out IDnsResult result)
        {
            string hostName = "";

            try
            {
                System.Net.IPHostEntry ipHostEntry = DNSResolveHelper.GetIPv4HostEntry(ipAddress, GlobalSettingsDAL.DnsResolverUseNetbiosFunction);
                hostName = ipHostEntry.HostName; 
            }
            catch { }

            result = new DnsResult(ipAddress, hostName);
            return true;
        }
    }
}
