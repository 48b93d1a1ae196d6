// Stand-in for the platform web framework's ValteMex.Orion.Web.OrionView (the maker's platform, not
// available): the page of a view; its net object comes from the request's NetObject value.
using System;
using System.Web.UI;

namespace ValteMex.Orion.Web
{
    public abstract class OrionView : Page
    {
        private NetObject netObject;
        private ViewInfo viewInfo;

        /// <summary>The view's type, e.g. "Netflow Conversation".</summary>
        public abstract string ViewType { get; }

        public NetObject NetObject
        {
            get
            {
                if (netObject == null && !string.IsNullOrEmpty(Request.QueryString["NetObject"]))
                    netObject = NetObjectFactory.Create(Request.QueryString["NetObject"]);
                return netObject;
            }
            set { netObject = value; }
        }

        public ViewInfo ViewInfo
        {
            get { return viewInfo ?? (viewInfo = new ViewInfo { PagePath = Request.Path, ViewType = ViewType }); }
            set { viewInfo = value; }
        }

        /// <summary>The URL of this view for another filter.</summary>
        public virtual string GetURLForFilterID(string filterID)
        {
            return string.Format("{0}?NetObject={1}", Request.Url.AbsolutePath, filterID);
        }

        protected override void OnInit(EventArgs e)
        {
            ViewManager.RegisterPagePath(ViewType, Request.Path);
            base.OnInit(e);
        }
    }
}
