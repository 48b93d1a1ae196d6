/*
 * One step shown by ScenesController, with its body control, type, title, hint text, appended info
 * and a Verify check.
 */
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance
{
    public interface IMaintenanceScene
    {
        bool Verify();

        UserControl SceneBodyControl { get; }
        MaintenanceSceneType Type { get; }
        string SceneTitle { get; }
        string HintText { get; }

        void AddInfo(string information);
    }
}
