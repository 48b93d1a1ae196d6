using System.Drawing;
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance
{
    /// <summary>
    /// Wizard footer with the Back, Next and Cancel buttons; ContainerControl wires their clicks.
    /// </summary>
    public class BottomControl : UserControl, IButtonsInterface
    {
        private readonly Button btnBack = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnCancel = new Button();

        public BottomControl()
        {
            AddButton(btnBack, "btnBack", "< Back", 460);
            AddButton(btnNext, "btnNext", "Next >", 545);
            AddButton(btnCancel, "btnCancel", "Cancel", 640);
            this.Name = "BottomControl";
        }

        private void AddButton(Button button, string name, string text, int left)
        {
            button.Location = new Point(left, 28);
            button.Name = name;
            button.Size = new Size(80, 25);
            button.Text = text;
            this.Controls.Add(button);
        }

        public Button GetBackButton { get { return btnBack; } }
        public Button GetCancelButton { get { return btnCancel; } }
        public Button GetNextButton { get { return btnNext; } }

        /// <summary>
        /// Called from the maintenance thread. Back and Next are locked during a run; Cancel stays
        /// enabled, since it asks the run to stop.
        /// </summary>
        public void DisableButtons()
        {
            SetNavigationEnabled(false);
        }

        public void EnableButtons()
        {
            SetNavigationEnabled(true);
        }

        private void SetNavigationEnabled(bool enabled)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { SetNavigationEnabled(enabled); }));
                return;
            }
            btnBack.Enabled = enabled;
            btnNext.Enabled = enabled;
        }
    }
}
