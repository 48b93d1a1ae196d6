/*
 * Reports the current engine's ID and main status, the primary engine IP, and any engine's IP by
 * ID.
 */
namespace ValteMex.Orion.NetFlow.Interfaces
{
    public interface IEngineHelper
    {
        bool IsThisMainEngine { get; }
        string PrimaryEngineIP { get; }
        int CurrentEngineID { get; }

        string GetEngineIp(int engineId);
    }
}
