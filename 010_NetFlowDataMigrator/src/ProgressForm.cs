using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace NetFlowDataMigrator
{
    /// <summary>
    /// Shows the migration progress while the worker runs and keeps the outcome for the main form's
    /// message box.
    /// </summary>
    public partial class ProgressForm : Form
    {
        private string resultText = "";
        private MessageBoxIcon resultIcon = MessageBoxIcon.None;

        public ProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The outcome of the run; empty until the worker completes.
        /// </summary>
        public string ResultText
        {
            get { return resultText; }
        }

        public MessageBoxIcon ResultIcon
        {
            get { return resultIcon; }
        }

        public void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Keeps a small sliver visible at 0 percent so the bar never looks empty.
            const int MIN_VALUE = 2;
            progressBar.Value = Math.Max(MIN_VALUE, e.ProgressPercentage);
            // UserState is the status line passed through ReportProgress.
            statusLabel.Text = e.UserState.ToString();
        }

        public void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                resultText = e.Error.Message;
                resultIcon = MessageBoxIcon.Error;
            }
            else
            {
                progressBar.Value = 100;
                resultText = "The NetFlow data migration completed successfully.";
                resultIcon = MessageBoxIcon.Information;
            }
            Close();
        }
    }
}
