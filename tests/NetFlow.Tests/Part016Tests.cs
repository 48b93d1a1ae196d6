/*
 * Runs the diagnostics engine against a temporary program folder, once directly and once through
 * the main window, and checks which entries land in the resulting zip. LoadEngine builds a fresh
 * folder with the task file and one log, so the two tests share no files. Both tests give the
 * database task an unreachable server and expect its entry to be missing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Diagnostics;
using Xunit;

namespace NetFlow.Tests
{
    /// <summary>
    /// The tests change a process-wide environment variable and open forms, so they must not run in
    /// parallel with others in this collection.
    /// </summary>
    [Collection("Desktop")]
    public class Part016Tests
    {
        // No SQL Server here: the database task meets a closed loopback port and fails at once.
        private const string NoServer = "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false";

        /// <summary>A program folder holding the shipped task file and one log file, as Main loads it.</summary>
        private static DiagnosticsEngine LoadEngine()
        {
            // A new GUID per call gives each test its own folder.
            string dir = Path.Combine(Path.GetTempPath(), "p016-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The task file must already sit in the test output folder, or the copy throws.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NetFlow.diagnostics"), Path.Combine(dir, "NetFlow.diagnostics"));
            File.WriteAllText(Path.Combine(dir, "collector.log"), "started");
            return new DiagnosticsEngine(new DirectoryInfo(dir)) { OutputZipFile = Path.Combine(dir, "out.zip") };
        }

        [Fact]
        public void CommandLineRunZipsTheTasksAndSkipsTheFailingOne()
        {
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", NoServer);
            DiagnosticsEngine engine = LoadEngine();

            engine.RunTasks();

            using (ZipFile zip = new ZipFile(engine.OutputZipFile))
            {
                var names = zip.Cast<ZipEntry>().Select(e => e.Name).ToList();
                // Order matters: the log under Logs/ comes first, the event log second, and the
                // failed database task adds no entry.
                Assert.Equal(new[] { "Logs/collector.log", "ApplicationEventLog.csv" }, names);
            }
        }

        [Fact]
        public void MainWindowListsTheTaskGroupsAndStartWritesTheChosenFile()
        {
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", NoServer);
            DiagnosticsEngine engine = LoadEngine();
            string chosen = Path.Combine(Path.GetDirectoryName(engine.OutputZipFile), "chosen.zip");
            using (Timer timer = new Timer { Interval = 100 })
            using (MainForm form = new MainForm(engine))
            {
                form.Show();
                // Find searches nested controls too, and Single fails unless exactly one control
                // is named tree.
                TreeView tree = (TreeView)form.Controls.Find("tree", true).Single();
                Assert.Equal("NetFlow Traffic Analysis", tree.Nodes.Cast<TreeNode>().Single().Text);
                Assert.Equal(new[] { "Log files", "Database maintenance statistics", "Application Event Log" },
                    tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Ticks inside the save dialog's modal loop: the user types the file name and clicks Save.
                timer.Tick += delegate
                {
                    // Clicking Save changes OpenForms, so the list is copied first; the main and
                    // progress forms are excluded.
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form && !(f is ProgressForm)).ToList())
                    {
                        open.Controls.OfType<ComboBox>().Single(c => c.Text.EndsWith("CyroVik.zip")).Text = chosen;
                        open.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                    }
                };
                // PerformClick blocks in the dialog's modal loop, so the timer starts first, and
                // its ticks run on the same thread.
                timer.Start();
                ((Button)form.Controls.Find("buttonStart", true).Single()).PerformClick();
            }

            using (ZipFile zip = new ZipFile(chosen))
                Assert.Equal(new[] { "Logs/collector.log", "ApplicationEventLog.csv" }, zip.Cast<ZipEntry>().Select(e => e.Name));
        }
    }
}
