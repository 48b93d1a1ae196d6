/*
 * Scene kinds; ScenesController starts maintenance only when the current scene is
 * MaintenanceProgress.
 */
namespace NetflowDatabaseMaintenance
{
    public enum MaintenanceSceneType
    {
        MaintenanceStartupScene,
        MaintenanceConfiguration,
        MaintenanceConfigurationSummary,
        MaintenanceProgress,
        MaintenanceFinalScene
    }

}
