// Stand-in for the platform web framework's ValteMex.Orion.Web.UI.BaseResourceControl (the maker's
// platform, not available): a resource (panel) of a view, with its ResourceInfo and properties, that
// finds the page's object providers among the controls that hold it.
using System;
using System.Web.UI;

namespace ValteMex.Orion.Web.UI
{
    public abstract class BaseResourceControl : UserControl
    {
        public ResourceInfo Resource { get; set; }

        public virtual string Title { get { return Resource == null ? string.Empty : Resource.Name; } }
        public virtual string SubTitle { get { return string.Empty; } }
        public virtual string DisplayTitle { get { return Title; } }
        public virtual string DetachURL { get { return string.Empty; } }
        public virtual string EditURL { get { return string.Empty; } }
        public virtual string HelpLinkFragment { get { return string.Empty; } }

        /// <summary>The resource's property as a number, the default when it is missing or no number.</summary>
        public int GetIntProperty(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetStringValue(name, null), out value) ? value : defaultValue;
        }

        public string GetStringValue(string name, string defaultValue)
        {
            string value;
            return Resource != null && Resource.Properties.TryGetValue(name, out value) ? value : defaultValue;
        }

        /// <summary>The nearest control holding this resource (the page included) that implements T.</summary>
        public T GetInterfaceInstance<T>() where T : class
        {
            for (Control control = Parent; control != null; control = control.Parent)
                if (control is T)
                    return (T)(object)control;
            return Page as T;
        }
    }
}
