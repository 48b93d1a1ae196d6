/*
 * A top-applications resource that shows the dataset's TopApps table in a grid, with error and
 * loading panels that start hidden; DomainDetailsPage adds one to its host in OnInit. It is set up
 * like SummaryTopApplications, but stores ten items and a pie chart type, and binds only when
 * visible.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ValteMex.Netflow.Web.UI;
using ValteMex.Orion.Web;

namespace NetFlowExample
{
    /// <summary>
    /// The "Top XX Applications" resource as the platform places it on a view: its stored properties, and
    /// the report, error and loading panels its markup would hold. It binds when it loads.
    /// </summary>
    public class TopApplications : TopAppsResource
    {
        private readonly GridView report = new GridView { ID = "report" };
        private readonly Panel error = new Panel { ID = "error" };
        private readonly Panel loading = new Panel { ID = "loading" };

        public TopApplications()
        {
            Resource = new ResourceInfo { ID = 1, Name = "Top XX Applications", File = "/Orion/TrafficAnalysis/TopXXApplications.ascx" };
            // Ten items and a 2D pie chart, kept as stored resource properties.
            Resource.Properties["MaxMessages"] = "10";
            Resource.Properties["ChartType"] = "2D Pie Chart";
        }

        protected override Control ReportControl { get { return report; } }
        protected override Control ErrorControl { get { return error; } }
        protected override Control LoadingControl { get { return loading; } }

        protected override void OnInit(EventArgs e)
        {
            error.Controls.Add(new LiteralControl("<p class=\"error\">The data of this resource could not be loaded.</p>"));
            loading.Controls.Add(new LiteralControl("<p>Loading...</p>"));
            error.Visible = loading.Visible = false;
            // Added in this order, which is the order RenderChildren writes them inside the div.
            Controls.Add(report);
            Controls.Add(error);
            Controls.Add(loading);
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Control.Visible is false when this control or any parent is hidden, so a hidden
            // resource fetches no data.
            if (Visible)
                DataBind();
        }

        protected override void OnDataBinding(EventArgs e)
        {
            report.DataSource = DataSource == null ? null : DataSource.TopApps;
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"resource\"><h2>{0}</h2><p>{1}</p>", DisplayTitle, SubTitle);
            RenderChildren(writer);
            writer.Write("</div>");
        }
    }
}
