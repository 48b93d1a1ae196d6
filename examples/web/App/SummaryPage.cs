using ValteMex.Netflow.Web.UI;

namespace NetFlowExample
{
    /// <summary>The traffic summary view and the resources it holds.</summary>
    public class SummaryPage : NetflowSummaryView
    {
        public override string ViewType
        {
            get { return "Summary"; }
        }
    }
}
