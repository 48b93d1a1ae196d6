/*
 * Main wizard window that creates the scenes controller, wraps it in a container control that
 * fills the form, and shows the first scene. Closing the window is refused while the controller
 * reports work in progress; an abort is requested instead, so the user has to close again once the
 * work stops.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ServiceProcess;
using NetflowDatabaseMaintenance.Scenes;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace NetflowDatabaseMaintenance
{
    public class MainForm : Form
    {
        private readonly ContainerControl _container;
        private readonly IScenesController _controller;
        private System.ComponentModel.IContainer components;


        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _controller = new ScenesController();
            _container = new ContainerControl(_controller);
            Controls.Add(_container);
            _container.Dock = DockStyle.Fill;
            // Called after the container is added and docked, so the first scene appears in the
            // laid-out frame.
            _container.LoadFirstScene();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.SuspendLayout();
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(742, 568);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Database Maintenance Wizard";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_controller.DoingSomething)
            {
                _controller.SendMessageToAbort();
                e.Cancel = true;
            }
        }
    }
}
