// Stand-in for the platform web framework's ValteMex.Orion.Web.ViewManager (the maker's platform, not
// available): views from the platform's Views table.
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Web
{
    public static partial class ViewManager
    {
        /// <summary>The view, or null when there is none with that id.</summary>
        public static ViewInfo GetViewById(int viewID)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT ViewID, LimitationID FROM Views WHERE ViewID = @ViewID"))
            {
                command.Parameters.AddWithValue("@ViewID", viewID);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                    return reader.Read() ? new ViewInfo { ViewID = viewID, LimitationID = DatabaseFunctions.GetInt32(reader, 1) } : null;
            }
        }
    }
}
