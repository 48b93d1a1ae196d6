/*
 * Reports whether an upgrade is running; the property is hard-coded to return false.
 */
using System.Data.SqlClient;
using ValteMex.Netflow.Web.Reporting.Time;
using ValteMex.Orion.Common;
using ValteMex.Netflow.Web.Reporting.Filters;

namespace ValteMex.Netflow.Web.DAL
{
    public class UpgradeDAL
    {
        public static bool IsUpgradeRunning
        {
            get { return false; }
        }
    }
}
