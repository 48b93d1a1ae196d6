// Stand-in for the configuration wizard's component description (the maker's wizard, not available): the wizard
// shows the name, description and kind; the plug-in is handed the id back.
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public class ComponentInfo : IComponentInfo
    {
        public ComponentInfo(int componentId, string name, string description, ComponentType type)
        {
            ComponentId = componentId;
        }

        public int ComponentId { get; }
    }
}
