/*
 * Maps a flow and port direction to an application and priority, and reloads definitions.
 */
namespace ValteMex.Orion.NetFlow
{
  internal interface IApplicationManager
  {
    bool TryFindApplication( IFlowPDU flow, ConditionDirection direction, out int appMapTo, out int priority );

    void Refresh();

    int GetApplicationID(ApplicationDefinition applicationDefiniton);
  }
}
