/*
 * Distinguishes nodes from interfaces, as the limitations lookup takes them.
 */
namespace ValteMex.Netflow.Reporting
{
    public enum NetworkElementType
    {
        Node,
        Interface
    }
}
