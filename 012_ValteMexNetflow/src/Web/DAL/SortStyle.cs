/*
 * Sort direction choices; None has the value zero, so it is the default.
 */
namespace ValteMex.Netflow.Web.DAL
{
    public enum SortStyle
    {
        None = 0,
        Ascending = 1,
        Descending = 2   
    }
}
