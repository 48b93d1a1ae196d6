/*
 * Lets the user pick between deleting and converting the old flow data, then runs MigrationEngine
 * on a background worker while a modal progress form shows its status. Engine status events go
 * through ReportProgress to the progress form, and the main form closes once that dialog does.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NetFlowDataMigrator
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            MigrationEngine engine = new MigrationEngine();
            engine.MigrationStatusChanged += engine_MigrationStatusChanged;
            // If neither radio button is checked this is false, so the full migration runs.
            engine.TruncateDataOnly = radioDelete.Checked;

            ProgressForm progressForm = new ProgressForm();

            backgroundWorker.ProgressChanged += progressForm.OnProgressChanged;
            backgroundWorker.RunWorkerCompleted += progressForm.OnRunWorkerCompleted;
            backgroundWorker.RunWorkerAsync(engine);
            // ShowDialog blocks here until the progress form closes, so the result check and Close
            // below run only after the worker is done.
            progressForm.ShowDialog();

            if (progressForm.ResultText.Length > 0)
            {
                MessageBox.Show(progressForm.ResultText, Text, MessageBoxButtons.OK, progressForm.ResultIcon);
            }

            Close();
        }

        void engine_MigrationStatusChanged(object sender, MigrationStatusChangedEventArgs e)
        {
            // ReportProgress needs WorkerReportsProgress, which the designer sets. It hands the
            // percentage and status to ProgressChanged on the UI thread.
            this.backgroundWorker.ReportProgress(e.PercentCompleted, e.Status);
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MigrationEngine engine = (MigrationEngine) e.Argument;
            engine.Migrate();
            // This is reached only when Migrate returns normally; a thrown exception goes to
            // RunWorkerCompleted as its Error instead.
            e.Result = true;
        }
    }
}
