/*
 * Two states for a source mapping request: asking in progress, or already asked.
 */
namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    internal enum AutoAddNetflowSourceMappingState
    {
        AskingInProgress = 0,
        AlreadyAsked = 1
    }
}
