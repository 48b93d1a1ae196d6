// Stand-in for the platform web framework's ValteMex.Orion.Web.ResourceInfoCollection (the maker's
// platform, not available): the resources of a view.
using System.Collections.Generic;

namespace ValteMex.Orion.Web
{
    public class ResourceInfoCollection : List<ResourceInfo>
    {
    }
}
