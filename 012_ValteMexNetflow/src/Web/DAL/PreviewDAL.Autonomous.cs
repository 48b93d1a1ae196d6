using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Web.DAL
{
    internal partial class PreviewDAL
    {
        /// <summary>
        /// The autonomous system seen most recently as a flow source on the top flow source
        /// ("NS:&lt;AS number&gt;;&lt;source&gt;"); AS 0 when there is none.
        /// </summary>
        public static string GetPreviewAutonomous(ValteMex.Orion.Web.Limitation viewLim)
        {
            ValteMex.Netflow.Reporting.InterfaceFilter sourceFilter = GetTopNetflowSourceID(viewLim);
            using (SqlCommand cmd = SqlHelper.GetTextCommand(string.Format(
                "IF OBJECT_ID(N'[dbo].NetflowDetail_{0}') IS NOT NULL SELECT TOP 1 SourceAS FROM NetflowDetail_{0} " +
                "WHERE (InterfaceIDRx = @Interface OR InterfaceIDTx = @Interface) AND SourceAS > 0 ORDER BY StartTime DESC", sourceFilter.NodeID)))
            {
                cmd.Parameters.AddWithValue("@Interface", sourceFilter.InterfaceID);
                return string.Format("NS:{0};{1}", SqlHelper.ExecuteScalar(cmd) ?? 0, sourceFilter.FilterID);
            }
        }
    }
}
