// Stand-in for the platform web framework's ValteMex.Orion.Web.ViewManager (the maker's platform, not
// available): the page of each view type (registered by the view pages as they are served, or by the
// host) and the resources of a view (the platform's Resources and ResourceProperties tables).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Web
{
    public static partial class ViewManager
    {
        private static readonly Dictionary<string, string> pagePaths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterPagePath(string viewType, string pagePath)
        {
            lock (pagePaths)
                pagePaths[viewType ?? string.Empty] = pagePath;
        }

        /// <summary>The page of the view type, null when none is known.</summary>
        public static string GetPagePathByViewType(string viewType)
        {
            string path;
            lock (pagePaths)
                return pagePaths.TryGetValue(viewType ?? string.Empty, out path) ? path : null;
        }

        public static ResourceInfoCollection GetResourcesForView(ViewInfo view)
        {
            var resources = new ResourceInfoCollection();
            using (SqlCommand command = SqlHelper.GetTextCommand(
                "SELECT r.ResourceID, r.ResourceName, r.ResourceFile, p.PropertyName, p.PropertyValue FROM Resources r " +
                "LEFT JOIN ResourceProperties p ON p.ResourceID = r.ResourceID WHERE r.ViewID = @ViewID ORDER BY r.ResourceID"))
            {
                command.Parameters.AddWithValue("@ViewID", view.ViewID);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                    while (reader.Read())
                    {
                        int id = DatabaseFunctions.GetInt32(reader, 0);
                        ResourceInfo resource = resources.Find(r => r.ID == id);
                        if (resource == null)
                            resources.Add(resource = new ResourceInfo { ID = id, Name = DatabaseFunctions.GetString(reader, 1), File = DatabaseFunctions.GetString(reader, 2), View = view });
                        if (!reader.IsDBNull(3))
                            resource.Properties[DatabaseFunctions.GetString(reader, 3)] = DatabaseFunctions.GetString(reader, 4);
                    }
            }
            return resources;
        }
    }
}
