/*
 * States a resource can be in; Uninitialized is zero, so it is the default.
 */
namespace ValteMex.Netflow.Web.UI
{
    public enum ResourceState
    {
        Uninitialized,
        Pending,
        Loaded,
        Cancelled,
        Error
    }
}
