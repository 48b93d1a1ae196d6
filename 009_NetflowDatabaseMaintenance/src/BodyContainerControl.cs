using System.Windows.Forms;

namespace NetflowDatabaseMaintenance
{
    /// <summary>
    /// Wizard body: holds the control of the current scene.
    /// </summary>
    public class BodyContainerControl : Panel
    {
    }
}
