// Stand-in for the network monitor's web object ValteMex.Orion.NPM.Web.Node (the maker's platform, not
// available): a monitored node "N:<NodeID>", its caption read from the platform's Nodes table.
using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Web;

namespace ValteMex.Orion.NPM.Web
{
    public class Node : NetObject
    {
        private string name;

        public Node(string netObjectId)
        {
            NetObjectID = netObjectId;
            NodeID = Convert.ToInt32(netObjectId.Substring(netObjectId.IndexOf(':') + 1));
        }

        public int NodeID { get; private set; }

        public override string Name
        {
            get
            {
                if (name == null)
                    using (SqlCommand command = SqlHelper.GetTextCommand("SELECT Caption FROM Nodes WHERE NodeID = @NodeID"))
                    {
                        command.Parameters.AddWithValue("@NodeID", NodeID);
                        name = Convert.ToString(SqlHelper.ExecuteScalar(command));
                    }
                return name;
            }
        }
    }
}
