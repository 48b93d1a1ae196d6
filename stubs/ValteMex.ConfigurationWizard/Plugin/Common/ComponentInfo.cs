// Stand-in for the configuration wizard's component description (the maker's wizard, not available).
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    public class ComponentInfo : IComponentInfo
    {
        public ComponentInfo(int componentId, string name, string description, ComponentType type)
        {
            ComponentId = componentId;
            Name = name;
            Description = description;
            Type = type;
        }

        public int ComponentId { get; }
        public string Name { get; }
        public string Description { get; }
        public ComponentType Type { get; }
    }
}
