// Stand-in for the platform web framework's ValteMex.Orion.Web.ResourceInfo (the maker's platform, not
// available): a resource placed on a view, with its properties.
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Web
{
    public class ResourceInfo
    {
        public ResourceInfo()
        {
            Properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public string File { get; set; }
        public int Width { get; set; }
        public ViewInfo View { get; set; }
        public Dictionary<string, string> Properties { get; private set; }
    }
}
