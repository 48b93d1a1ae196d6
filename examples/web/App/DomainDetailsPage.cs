using System;
using ValteMex.Netflow.Web.UI;

namespace NetFlowExample
{
    /// <summary>
    /// The domain detail view: a resource host for the domain and, in it, the resources the view holds
    /// (the platform adds them from the view's definition).
    /// </summary>
    public class DomainDetailsPage : NetflowDetailView
    {
        protected DomainResourceHost host;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            host.Controls.Add(new TopApplications { ID = "topApps" });
        }

        public override string ViewType
        {
            get { return "Netflow Domain"; }
        }
    }
}
