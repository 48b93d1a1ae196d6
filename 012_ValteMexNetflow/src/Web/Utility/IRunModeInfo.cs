/*
 * Declares one flag that tells whether the application runs in demo mode.
 */
namespace ValteMex.Netflow.Web.Utility
{
    public interface IRunModeInfo
    {
        bool IsDemo { get; }
    }
}
