/*
 * Hosts the wizard frame: a one-column table holding a banner row, a body row and a button footer,
 * into which each scene's title, body control and button set are swapped. The scenes controller
 * supplies the current, next and previous scenes, and the Next, Back and Cancel clicks ask it for
 * a scene, then redraw through InitializeScene. Next advances only when the current scene's Verify
 * returns true. After switching, Next hands the footer and banner to the controller so it can run
 * any work tied to the new scene. LoadFirstScene must be called once after construction, because
 * the constructor builds the frame but shows no scene.
 */
using System;
using ValteMex.Logging;
using System.Windows.Forms;
using System.Drawing;
using NetflowDatabaseMaintenance.Scenes;

namespace NetflowDatabaseMaintenance
{
    public class ContainerControl : UserControl
    {
        private static readonly Log _log = new Log(); 

        private readonly IScenesController _controller;

        /// <summary>
        /// The three buttons belong to the footer control, and these properties only expose them so
        /// the click handlers and SetUpButtons can reach them.
        /// </summary>
        internal Button btnBack{get{return _footer.GetBackButton;}}
        internal Button btnCancel{get{return _footer.GetCancelButton;}}
        internal Button btnNext{get{return _footer.GetNextButton;}}

        public void SetSceneTitle(string title)
        {
            _banner.SetBannerText(title);
        }

        private readonly TopControl _banner = new TopControl();
        private readonly BottomControl _footer = new BottomControl();
        private readonly BodyContainerControl _body = new BodyContainerControl();

        private System.ComponentModel.IContainer components;
        public TableLayoutPanel TableLayoutPanel;

        /// <summary>
        /// Rows 0, 1 and 2 match the table's three row styles: 75 pixels for the banner, the
        /// remaining height for the body and 80 pixels for the footer.
        /// </summary>
        public ContainerControl(IScenesController controller)
        {
            InitializeComponent();
            _banner.Dock = DockStyle.Fill;
            _body.Dock = DockStyle.Fill;
            _footer.Dock = DockStyle.Fill;
            AddPlacedControl(_banner, 0, 0);
            AddPlacedControl(_body, 0, 1);
            AddPlacedControl(_footer, 0, 2);
            _controller = controller;

            btnNext.Click += new EventHandler(bntNext_Click);
            btnBack.Click += new EventHandler(bntBack_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TableLayoutPanel = new TableLayoutPanel();
            this.SuspendLayout();
            // 
            // TableLayoutPanel
            //
            this.TableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.TableLayoutPanel.ColumnCount = 1;
            this.TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanel.Dock = DockStyle.Fill;
            this.TableLayoutPanel.Location = new Point(0, 0);
            this.TableLayoutPanel.Margin = new Padding(0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 3;
            this.TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 75F));
            this.TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 80F));
            this.TableLayoutPanel.Size = new Size(750, 350);
            this.TableLayoutPanel.TabIndex = 1;
            // 
            // ContainerControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.TableLayoutPanel);
            this.Margin = new Padding(0);
            this.Name = "ContainerControl";
            this.Size = new Size(750, 350);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Puts a control in one cell of the layout table; a placement past the table's column or
        /// row count is logged and rejected with ArgumentException.
        /// </summary>
        public void AddPlacedControl(Control control, int columnNo, int rowNo)
        {
            if (columnNo > TableLayoutPanel.ColumnCount || rowNo > TableLayoutPanel.RowCount)
            {
                _log.Error("Row/Column placement out of range!");
                throw new ArgumentException("Row/Column placement out of range!");
            }
            TableLayoutPanel.Controls.Add(control, columnNo, rowNo);
        }

        /// <summary>
        /// Clearing first keeps exactly one scene body in the body area at a time.
        /// </summary>
        public void ReplaceBody(Control control)
        {
            _body.Controls.Clear();
            _body.Controls.Add(control);
        }

        public void LoadFirstScene()
        {
            InitializeScene(_controller.CurrentScene);
        }

        private void InitializeScene(IMaintenanceScene scene)
        {
            _banner.SetBannerText(scene.SceneTitle);
            ReplaceBody(scene.SceneBodyControl);
            SetUpButtons(scene.Type);
            TableLayoutPanel.Refresh();
        }

        private void bntBack_Click(object sender, EventArgs e)
        {
            InitializeScene(_controller.GetPreviousScene());
        }

        private void bntNext_Click(object sender, EventArgs e)
        {
            // A failed Verify leaves the current scene on screen and starts nothing.
            if (_controller.CurrentScene.Verify())
            {
                InitializeScene(_controller.GetNextScene());
                // Runs after the new scene is displayed, so any work it starts reports into the
                // scene the user now sees.
                _controller.PerformOperationsIfNeeded(_footer, _banner);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While the controller is busy, Cancel only requests an abort; otherwise it closes the
            // application.
            if (_controller.DoingSomething)
            {
                _controller.SendMessageToAbort();
            }
            else
            {
                Application.Exit();
            }
        }

        private void SetUpButtons(MaintenanceSceneType type)
        {
            switch (type)
            {
                case MaintenanceSceneType.MaintenanceConfiguration:
                   btnNext.Visible = true;
                   btnBack.Visible = true;
                   btnCancel.Visible = true;
                    break;
                case MaintenanceSceneType.MaintenanceProgress:
                   btnNext.Visible = true;
                   btnBack.Visible = true;
                   btnCancel.Visible = true;
                    break;
                case MaintenanceSceneType.MaintenanceConfigurationSummary:
                    btnNext.Visible = true;
                    btnBack.Visible = true;
                    btnCancel.Visible = true;
                    break;
                case MaintenanceSceneType.MaintenanceStartupScene:
                    btnNext.Visible = true;
                    btnBack.Visible = false;
                    btnCancel.Visible = true;
                    btnNext.Focus();
                    break;
                // The final scene keeps one button, renamed Done and moved to where Next sits, so
                // clicking it takes the Cancel path and exits.
                case MaintenanceSceneType.MaintenanceFinalScene:
                    btnNext.Visible = false;
                    btnBack.Visible = false;
                    btnCancel.Text = "Done";
                    btnCancel.Visible = true;
                    btnCancel.Focus();
                    btnCancel.Left = btnNext.Left;
                    break;
                // Any scene type not listed here throws, so a new scene type needs its own case.
                default:
                    throw new ArgumentOutOfRangeException("MaintenanceSceneType.Type");
            }
        }
    }
}
