// Stand-in for the network monitor's web object ValteMex.Orion.NPM.Web.Interface (the maker's platform,
// not available): a monitored interface "I:<InterfaceID>", its caption and speed (bits per second) read
// from the platform's Interfaces table.
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.Web;

namespace ValteMex.Orion.NPM.Web
{
    public class Interface : NetObject
    {
        private string caption;
        private double? speed;

        public Interface(string netObjectId)
        {
            NetObjectID = netObjectId;
            InterfaceID = Convert.ToInt32(netObjectId.Substring(netObjectId.IndexOf(':') + 1));
        }

        public int InterfaceID { get; private set; }

        public string Caption
        {
            get { Load(); return caption; }
        }

        public override string Name
        {
            get { return Caption; }
        }

        public double? InterfaceSpeed
        {
            get { Load(); return speed; }
        }

        private void Load()
        {
            if (caption != null)
                return;
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT Caption, InterfaceSpeed FROM Interfaces WHERE InterfaceID = @InterfaceID"))
            {
                command.Parameters.AddWithValue("@InterfaceID", InterfaceID);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                    if (reader.Read())
                    {
                        speed = reader.IsDBNull(1) ? (double?)null : DatabaseFunctions.GetDouble(reader, 1);
                        caption = DatabaseFunctions.GetString(reader, 0);
                    }
            }
        }
    }
}
