// Stand-in for the platform web framework's ValteMex.Orion.Web.NetObject (the maker's platform, not
// available): an object of the monitored network that a page shows, known by its id ("PREFIX:key").
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ValteMex.Orion.Web
{
    public abstract class NetObject
    {
        public string NetObjectID { get; set; }

        public virtual string Name { get { return NetObjectID; } }

        public virtual string IconPath { get { return string.Empty; } }

        public virtual bool IsDirectional { get { return false; } }

        public virtual NetObject Parent { get { return null; } }

        /// <summary>Whether the account's limitation lets the object be shown; no limitation lets all pass.</summary>
        public virtual bool PassesLimitation(Limitation limitation)
        {
            return true;
        }

        /// <summary>Fields of the current row by column name, DBNull as null.</summary>
        protected Dictionary<string, object> GetFields(IDataReader reader, params string[] names)
        {
            var fields = new Dictionary<string, object>();
            foreach (string name in names)
            {
                object value = reader[name];
                fields[name] = value == System.DBNull.Value ? null : value;
            }
            return fields;
        }

        public static IEnumerable<NetObject> ConvertList<T>(IEnumerable<T> objects) where T : NetObject
        {
            return objects.Cast<NetObject>();
        }

        public override string ToString()
        {
            return NetObjectID;
        }
    }
}
