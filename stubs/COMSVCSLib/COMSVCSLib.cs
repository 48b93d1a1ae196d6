// Stand-in for the COM type library COMSVCSLib (the COM+ services library), not available off Windows:
// the object-pooling interface that 004's classes implement.
namespace COMSVCSLib
{
    public interface ObjectControl
    {
        void Activate();
        void Deactivate();
        bool CanBePooled();
    }
}
