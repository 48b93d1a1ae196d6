/*
 * Hooks web account profile storage for the "TrafficAnalysis" module, passing each property read
 * and write straight to AccountProfileDAL for the given user name.
 */
using System.Configuration;
using ValteMex.Logging;
using ValteMex.Orion.Web;
using ValteMex.Orion.Web.DAL;

namespace ValteMex.Netflow.Web
{
    public class NetflowProfile : BaseProfilePlugin
    {
        public override string ModuleID
        {
            // This literal is the module key that profile storage is grouped under.
            get { return "TrafficAnalysis"; }
        }

        public override SettingsPropertyValueCollection DoGetProperties(string username, SettingsPropertyCollection props)
        {
            return AccountProfileDAL.GetProperties(username, props);
        }

        protected override void DoSetProperties(string username, SettingsPropertyValueCollection props)
        {
            AccountProfileDAL.SetProperties(username, props);
        }
    }
}
