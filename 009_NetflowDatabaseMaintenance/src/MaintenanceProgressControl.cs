/*
 * Progress page for the maintenance run, with a read-only text log of step messages above a
 * progress bar. Its methods are called from the worker thread and apply their changes on the UI
 * thread through Invoke.
 */
using System;
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance
{
    public class MaintenanceProgressControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox tbProgressInfo;

        /// <summary>
        /// Holds the last message given to AppendProgressInfo, so UpdateProgressInfo can rewrite
        /// that line with a result appended.
        /// </summary>
        private string _currentProgresText;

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
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tbProgressInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(24, 205);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(653, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 14;
            // 
            // tbProgressInfo
            // 
            this.tbProgressInfo.BackColor = System.Drawing.SystemColors.Control;
            this.tbProgressInfo.BorderStyle = BorderStyle.None;
            this.tbProgressInfo.Location = new System.Drawing.Point(24, 21);
            this.tbProgressInfo.Multiline = true;
            this.tbProgressInfo.Name = "tbProgressInfo";
            this.tbProgressInfo.ReadOnly = true;
            this.tbProgressInfo.Size = new System.Drawing.Size(653, 165);
            this.tbProgressInfo.TabIndex = 15;
            // 
            // MaintenanceProgressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbProgressInfo);
            this.Controls.Add(this.progressBar1);
            this.Name = "MaintenanceProgressControl";
            this.Size = new System.Drawing.Size(701, 250);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public MaintenanceProgressControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the last text line with the remembered message plus text and adds progress to
        /// the bar. For example, after AppendProgressInfo("Stopping service..."), a call with 33
        /// and "Done" shows "Stopping service...Done" and raises the bar by 33. Calls with 0 only
        /// change the text.
        /// </summary>
        public void UpdateProgressInfo(int progress, string text)
        {
            var lines = tbProgressInfo.Lines;
            lines.SetValue(_currentProgresText + text, tbProgressInfo.Lines.Length - 1);
            Invoke(new MethodInvoker(delegate
                                         {
                                             tbProgressInfo.Lines = lines;
                                             progressBar1.Value += progress;
                                             Refresh();
                                         }));
        }

        public void AppendProgressInfo(string text)
        {
            _currentProgresText = text;
            Invoke(new MethodInvoker(delegate
                                         {
                                             tbProgressInfo.Text = tbProgressInfo.Text + Environment.NewLine + text;
                                             this.Refresh();
                                         }));
        }

        public void InitializeProgress(string text)
        {
            Invoke(new MethodInvoker(delegate
                                         {
                                             tbProgressInfo.Text = text;
                                             progressBar1.Value = 0;
                                         }));
        }
    }
}
