/*
 * Modal progress dialog fed by MainForm's BackgroundWorker. Closing it ends the ShowDialog call
 * that started the run.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ValteMex.Diagnostics
{
    public partial class ProgressForm : Form
    {
        public ProgressForm()
        {
            InitializeComponent();
        }

        public void OnProgressChanged(object sender, ProgressChangedEventArgs e)                   
        {
            // The floor of 2 keeps the bar showing a sliver at the start: 0 becomes 2, while 50
            // stays 50.
            const int MIN_VALUE = 2;
            progressBar.Value = Math.Max(MIN_VALUE, e.ProgressPercentage);
            statusLabel.Text = e.UserState.ToString();
        }

        public void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) 
        {
            // On error the message is shown and the dialog closes without the bar being set to
            // 100.
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            progressBar.Value = 100;
            Close();
        }
    }
}
