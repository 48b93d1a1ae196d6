/*
 * A borderless, multiline text box that shows informational text for a wizard page, with methods
 * that replace or extend that text from any thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace NetflowDatabaseMaintenance
{
	public class InfoControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtBoxInfoText;

		public InfoControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// When called from a thread other than the one that owns the text box, the assignment is
		/// marshalled through Invoke and waits for the UI thread; otherwise it runs directly.
		/// </summary>
		public void SetInfoText(string text)
		{
            MethodInvoker d = null;
            if (txtBoxInfoText.InvokeRequired)
            {
                if (d == null)
                {
                    d = delegate {
                        txtBoxInfoText.Text = text;
                    };
                }
                base.Invoke(d);
            }
            else
            {
                txtBoxInfoText.Text = text;
            }
        }

		/// <summary>
		/// Adds the text on a new line below what is already shown, with the same thread handling
		/// as SetInfoText; for example, "A" then "B" displays as two lines.
		/// </summary>
		public void AppendInfo(string information)
		{
            MethodInvoker d = null;
            if (txtBoxInfoText.InvokeRequired)
            {
                if (d == null)
                {
                    d = delegate {
                        txtBoxInfoText.Text = txtBoxInfoText.Text + System.Environment.NewLine + information;
                    };
                }
                base.Invoke(d);
            }
            else
            {
                txtBoxInfoText.Text = txtBoxInfoText.Text + System.Environment.NewLine + information;
            }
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
            this.txtBoxInfoText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtBoxInfoText
            // 
            this.txtBoxInfoText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxInfoText.BackColor = System.Drawing.SystemColors.Control;
            this.txtBoxInfoText.BorderStyle = BorderStyle.None;
            this.txtBoxInfoText.Location = new System.Drawing.Point(30, 31);
            this.txtBoxInfoText.Multiline = true;
            this.txtBoxInfoText.Name = "txtBoxInfoText";
            this.txtBoxInfoText.Size = new System.Drawing.Size(681, 188);
            this.txtBoxInfoText.TabIndex = 0;
            // 
            // InfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.txtBoxInfoText);
            this.Name = "InfoControl";
            this.Size = new System.Drawing.Size(750, 250);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
    }
}
