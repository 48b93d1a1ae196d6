// Stand-in for the platform web framework's ValteMex.Orion.Web.ViewInfo (the maker's platform, not
// available): the page and type of a view.
namespace ValteMex.Orion.Web
{
    public partial class ViewInfo
    {
        public string PagePath { get; set; }
        public string ViewType { get; set; }
    }
}
