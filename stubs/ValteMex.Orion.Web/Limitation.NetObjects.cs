// Stand-in for the platform web framework's ValteMex.Orion.Web.Limitation (the maker's platform, not
// available): the net objects a limitation lets through. Sign-in is not rebuilt: the current account and
// view have no limitation, so nothing is filtered out.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Web
{
    public partial class Limitation
    {
        /// <summary>The ids ("N:12" of Nodes, "I:7" of Interfaces) of the limited table's rows the limitation allows.</summary>
        public string[] GetNetObjectIDs()
        {
            bool nodes = Type.TableName == "Nodes";
            string sql = string.Format("SELECT {0} FROM {1} WHERE 1=1 {2}", nodes ? "NodeID" : "InterfaceID", Type.TableName, WhereClause);
            var ids = new List<string>();
            using (SqlCommand command = SqlHelper.GetTextCommand(sql))
            using (IDataReader reader = SqlHelper.ExecuteReader(command))
                while (reader.Read())
                    ids.Add((nodes ? "N:" : "I:") + DatabaseFunctions.GetInt32(reader, 0));
            return ids.ToArray();
        }

        /// <summary>The limitation of the view being shown, null when it has none.</summary>
        public static Limitation GetCurrentViewLimitation()
        {
            return null;
        }

        /// <summary>The objects that pass the current view's limitation.</summary>
        public static IEnumerable<NetObject> Filter(IEnumerable<NetObject> objects)
        {
            Limitation limitation = GetCurrentViewLimitation();
            return objects.Where(o => o.PassesLimitation(limitation));
        }
    }
}
