// Stand-in for the platform web framework's ValteMex.Orion.Web.ViewInfo (the maker's platform, not
// available): a view of the web site and the limitation it carries.
namespace ValteMex.Orion.Web
{
    public partial class ViewInfo
    {
        public int ViewID { get; set; }
        public int LimitationID { get; set; }
    }
}
