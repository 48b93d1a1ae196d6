/*
 * Builds the maintenance options form in code: a cleanup check box, checked by default, and two
 * drop-down lists. The constructor fills each list with every value of its enum and selects Quick.
 * The three properties read the controls directly, so they show the current choice at the moment
 * they are read.
 */
using System;
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance
{
    /// <summary>
    /// The maintenance actions to run: expired-flow cleanup, database shrink and re-indexing.
    /// </summary>
    public class MaintenanceOptionsControl : UserControl
    {
        private CheckBox chkFlowsCleanUp;
        private Label lblShrink;
        private ComboBox cbShrinkLevel;
        private Label lblReIndex;
        private ComboBox cbReIndexLevel;

        public MaintenanceOptionsControl()
        {
            InitializeComponent();
            // Quick is preselected: log files are compressed and heavily fragmented indexes rebuilt.
            foreach (object level in Enum.GetValues(typeof(ShrinkLevel)))
                cbShrinkLevel.Items.Add(level);
            foreach (object level in Enum.GetValues(typeof(ReIndexLevel)))
                cbReIndexLevel.Items.Add(level);
            // The items are the boxed enum values themselves, so setting SelectedItem to an enum
            // value matches a list item by equality.
            cbShrinkLevel.SelectedItem = ShrinkLevel.Quick;
            cbReIndexLevel.SelectedItem = ReIndexLevel.Quick;
        }

        public bool FlowsCleanUp
        {
            get { return chkFlowsCleanUp.Checked; }
        }

        public ShrinkLevel ShrinkLevel
        {
            // The DropDownList style keeps the user to the listed items, so the selected item is
            // one of the enum values added in the constructor and the cast holds.
            get { return (ShrinkLevel)cbShrinkLevel.SelectedItem; }
        }

        public ReIndexLevel ReIndexLevel
        {
            get { return (ReIndexLevel)cbReIndexLevel.SelectedItem; }
        }

        private void InitializeComponent()
        {
            this.chkFlowsCleanUp = new CheckBox();
            this.lblShrink = new Label();
            this.cbShrinkLevel = new ComboBox();
            this.lblReIndex = new Label();
            this.cbReIndexLevel = new ComboBox();
            this.SuspendLayout();
            this.chkFlowsCleanUp.AutoSize = true;
            this.chkFlowsCleanUp.Checked = true;
            this.chkFlowsCleanUp.Location = new System.Drawing.Point(30, 30);
            this.chkFlowsCleanUp.Name = "chkFlowsCleanUp";
            this.chkFlowsCleanUp.Text = "Remove expired flows";
            this.lblShrink.AutoSize = true;
            this.lblShrink.Location = new System.Drawing.Point(30, 73);
            this.lblShrink.Name = "lblShrink";
            this.lblShrink.Text = "Compress database files:";
            this.cbShrinkLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbShrinkLevel.Location = new System.Drawing.Point(220, 70);
            this.cbShrinkLevel.Name = "cbShrinkLevel";
            this.cbShrinkLevel.Size = new System.Drawing.Size(150, 21);
            this.lblReIndex.AutoSize = true;
            this.lblReIndex.Location = new System.Drawing.Point(30, 113);
            this.lblReIndex.Name = "lblReIndex";
            this.lblReIndex.Text = "Re-index NetFlow data tables:";
            this.cbReIndexLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbReIndexLevel.Location = new System.Drawing.Point(220, 110);
            this.cbReIndexLevel.Name = "cbReIndexLevel";
            this.cbReIndexLevel.Size = new System.Drawing.Size(150, 21);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkFlowsCleanUp);
            this.Controls.Add(this.lblShrink);
            this.Controls.Add(this.cbShrinkLevel);
            this.Controls.Add(this.lblReIndex);
            this.Controls.Add(this.cbReIndexLevel);
            this.Name = "MaintenanceOptionsControl";
            this.Size = new System.Drawing.Size(701, 250);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
