// Stand-in for the COM type library MSXML2 (the XML parser), not available off Windows: the node type that
// 004's interop signatures name; no member of it is called.
namespace MSXML2
{
    public interface IXMLDOMNode { }
}
