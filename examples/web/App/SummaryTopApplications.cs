/*
 * A summary-view resource that lists the top applications for a time period in a grid, with error
 * and loading panels beside it. The constructor stores the resource's properties, OnInit builds
 * and adds the child controls, OnLoad binds on every load, OnDataBinding hands the dataset's
 * TopApps table to the grid, and Render wraps the children in a titled div. Data requests build a
 * time-period filter from the TimePeriod value.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Reporting.Common;
using ValteMex.Netflow.Web;
using ValteMex.Netflow.Web.UI;
using ValteMex.Orion.Web;

namespace NetFlowExample
{
    /// <summary>
    /// The summary view's "Top XX Applications" resource as the platform places it: its stored properties and
    /// the report, error and loading panels its markup would hold. It binds when it loads.
    /// </summary>
    public class SummaryTopApplications : SummaryTopXXBase
    {
        private readonly GridView report = new GridView { ID = "report" };
        private readonly Panel error = new Panel { ID = "error" };
        private readonly Panel loading = new Panel { ID = "loading" };

        public SummaryTopApplications()
        {
            // Keeps five items and the "Last Hour" period as stored properties.
            Resource = new ResourceInfo { ID = 2, Name = "Top XX Applications", File = "/Orion/TrafficAnalysis/SummaryTopApplications.ascx" };
            Resource.Properties["MaxMessages"] = "5";
            Resource.Properties["Period"] = "Last Hour";
        }

        protected override Control ReportControl { get { return report; } }
        protected override Control ErrorControl { get { return error; } }
        protected override Control LoadingControl { get { return loading; } }
        protected override string KeyColumnName { get { return "AppID"; } }

        protected override ReportingDS GetData()
        {
            // "T:" plus the period text forms a time-period filter id, such as "T:Today".
            return SummaryReports.GetTopApplications(ItemCount, new TimePeriodFilter("T:" + TimePeriod), false);
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return SummaryReports.BeginGetTopApplications(ItemCount, new TimePeriodFilter("T:" + TimePeriod), false);
        }

        /// <summary>
        /// The interval is not used; each call starts the same request as BeginGetData.
        /// </summary>
        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return BeginGetData();
        }

        protected override DataTable GetTopTable(ReportingDS ds) { return ds.TopApps; }
        protected override DataTable GetDetailTable(ReportingDS ds) { return ds.AppDetail; }

        protected override DataTable CreateNewTopTable()
        {
            var table = new DataTable("TopApps");
            // Columns.Add returns the new column, so AppID is created and made the only key at
            // once; a second row with the same AppID is refused with ConstraintException.
            table.PrimaryKey = new[] { table.Columns.Add(KeyColumnName, typeof(int)) };
            return table;
        }

        protected override void OnInit(EventArgs e)
        {
            error.Controls.Add(new LiteralControl("<p class=\"error\">The data of this resource could not be loaded.</p>"));
            loading.Controls.Add(new LiteralControl("<p>Loading...</p>"));
            error.Visible = loading.Visible = false;
            Controls.Add(report);
            Controls.Add(error);
            Controls.Add(loading);
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Binds on every load, postbacks included, with no Visible check.
            DataBind();
        }

        protected override void OnDataBinding(EventArgs e)
        {
            // With no data the grid gets a null source instead of a null-reference error.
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
