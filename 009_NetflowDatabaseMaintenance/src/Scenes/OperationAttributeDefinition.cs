/*
 * Declares a one-argument operation delegate plus the reindex and shrink levels, each enum
 * starting at Disabled.
 */
namespace NetflowDatabaseMaintenance.Scenes
{
    delegate void OperationDelegate(object param);
}

namespace NetflowDatabaseMaintenance
{
    public enum ReIndexLevel
    {
        Disabled,
        Quick,
        Intermediate,
        Full
    }

    public enum ShrinkLevel
    {
        Disabled,
        Quick,
        Full
    }
}
