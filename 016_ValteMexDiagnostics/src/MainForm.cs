/*
 * Main window that lists every loaded group and its tasks in a tree. On Start it asks for a zip
 * path and runs the engine on a BackgroundWorker while a modal ProgressForm shows progress. Engine
 * status events arrive on the worker thread and are passed through ReportProgress, which raises
 * ProgressChanged on the UI thread for the progress form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace ValteMex.Diagnostics
{
    partial class MainForm : Form
    {
        static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        DiagnosticsEngine engine;
        public MainForm(DiagnosticsEngine engine)
        {
            InitializeComponent();

            this.engine = engine;
            this.engine.RunTasksStatusChanged += new EventHandler<RunTasksStatusChangedEventArgs>(engine_RunTasksStatusChanged);
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            saveFileDialog.InitialDirectory = Path.GetDirectoryName(Settings.DefaultOutputFile);
            saveFileDialog.FileName = Settings.DefaultOutputFile;

            if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                return;

            engine.OutputZipFile = saveFileDialog.FileName;

            ProgressForm progressForm = new ProgressForm();
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(progressForm.OnRunWorkerCompleted);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(progressForm.OnProgressChanged);
            // RunWorkerAsync has to come before ShowDialog, because ShowDialog blocks this handler
            // until ProgressForm closes itself in OnRunWorkerCompleted.
            backgroundWorker.RunWorkerAsync();

            progressForm.ShowDialog();
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            engine.RunTasks();
        }

        private void engine_RunTasksStatusChanged(object sender, RunTasksStatusChangedEventArgs e)
        {
            // ReportProgress works only because the designer sets WorkerReportsProgress to true;
            // without it, ReportProgress throws InvalidOperationException.
            backgroundWorker.ReportProgress(e.PercentCompleted, e.Status);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Removes the placeholder nodes the designer adds. Tag keeps the group or task that
            // each node stands for.
            tree.Nodes.Clear();

            foreach (TaskGroup group in engine.Groups)
            {
                TreeNode groupNode = tree.Nodes.Add(group.Description);
                groupNode.Tag = group;
                foreach (Task task in group.Tasks)
                {
                    TreeNode taskNode = groupNode.Nodes.Add(task.Description);
                    taskNode.Tag = task;

                }

                groupNode.ExpandAll();
            }

            if (tree.Nodes.Count > 0)
                tree.Nodes[0].EnsureVisible();
        }
    }
}
