using System.Collections.Generic;
using System.Data;
using ValteMex.InformationService;
using ValteMex.Orion.Web;

namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>
    /// Queries to the information service. Unless told to ignore them, queries carry the
    /// limitation of the view being shown ("WITH LIMITATION id").
    /// </summary>
    public static class SWISHelper
    {
        public static DataTable Query(string swql)
        {
            return Query(swql, null, false);
        }

        public static DataTable Query(string swql, bool ignoreViewLimitations)
        {
            return Query(swql, null, ignoreViewLimitations);
        }

        public static DataTable Query(string swql, Dictionary<string, object> parameters)
        {
            return Query(swql, parameters, false);
        }

        public static DataTable Query(string swql, Dictionary<string, object> parameters, bool ignoreViewLimitations)
        {
            int limitationID = ignoreViewLimitations ? 0 : Limitation.GetCurrentViewLimitationID();
            using (var proxy = new InformationServiceProxy())
                return proxy.Query(limitationID > 0 ? swql + " WITH LIMITATION " + limitationID : swql, parameters);
        }

        /// <summary>Runs the query on a proxy the caller keeps open for several queries.</summary>
        public static DataTable Query(string swql, InformationServiceProxy proxy)
        {
            return proxy.Query(swql, null);
        }

        public static object ExecuteScalar(string swql)
        {
            return ExecuteScalar(swql, null);
        }

        /// <summary>The first column of the first row, or null when there is no row.</summary>
        public static object ExecuteScalar(string swql, Dictionary<string, object> parameters)
        {
            using (DataTable table = Query(swql, parameters))
                return table.Rows.Count == 0 || table.Columns.Count == 0 || table.Rows[0].IsNull(0) ? null : table.Rows[0][0];
        }
    }
}
