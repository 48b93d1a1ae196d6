/*
 * Gives access to the Back, Cancel and Next buttons, and lets callers disable or enable them.
 */
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance
{
    public interface IButtonsInterface
    {
        void DisableButtons();
        void EnableButtons();

        Button GetBackButton { get; }
        Button GetCancelButton { get; }
        Button GetNextButton { get; }
    }
}
