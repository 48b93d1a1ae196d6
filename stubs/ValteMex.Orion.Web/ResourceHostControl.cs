// Stand-in for the platform web framework's ValteMex.Orion.Web.ResourceHostControl (the maker's platform,
// not available): the control of a view page that holds its resources and gives them the page's object,
// loaded from the request when the control loads.
using System;
using System.Web.UI;

namespace ValteMex.Orion.Web
{
    public abstract class ResourceHostControl : UserControl
    {
        public abstract void LoadFromRequest();

        protected override void OnInit(EventArgs e)
        {
            LoadFromRequest();
            base.OnInit(e);
        }
    }
}
