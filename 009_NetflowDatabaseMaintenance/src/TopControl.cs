/*
 * Draws the wizard banner: a white control filled by a single bold label, left-aligned with a
 * 20-pixel inset. SetBannerText can be called from any thread, because it marshals onto the UI
 * thread when needed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance
{
    /// <summary>
    /// Wizard banner: the title of the current scene on a white strip.
    /// </summary>
    public class TopControl : UserControl, IHeaderInterface
    {
        private readonly Label lblBanner = new Label();

        public TopControl()
        {
            this.BackColor = Color.White;
            this.lblBanner.Dock = DockStyle.Fill;
            // Takes the font family from the control's own font and sets it to 12 points, bold.
            this.lblBanner.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblBanner.Name = "lblBanner";
            this.lblBanner.Padding = new Padding(20, 0, 0, 0);
            this.lblBanner.TextAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(this.lblBanner);
            this.Name = "TopControl";
        }

        public void SetBannerText(string text)
        {
            // Invoke blocks the calling thread until the UI thread has set the text.
            if (InvokeRequired)
                Invoke(new MethodInvoker(delegate { lblBanner.Text = text; }));
            else
                lblBanner.Text = text;
        }
    }
}
