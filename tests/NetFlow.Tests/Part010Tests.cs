/*
 * Clicks Start on the migrator's main form with the connection string pointing at a loopback
 * listener that accepts a connection but never replies, so the login times out after one second.
 * It checks that a progress form appears, that a message box is shown and closed, and that the
 * progress form ends with an error icon and a non-empty text other than the success text. A
 * WinForms timer does the closing while the click is still running its modal windows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using NetFlowDataMigrator;
using Xunit;

namespace NetFlow.Tests
{
    [Collection("Desktop")]
    public class Part010Tests
    {
        [Fact]
        public void StartMigratesOnTheWorkerAndReportsTheConnectionError()
        {
            // ConnectionStringAvailable follows the environment variable: it is false with the
            // variable cleared and true once it is set below.
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", null);
            Assert.False(MigrationEngine.ConnectionStringAvailable);
            // A loopback port that accepts and never answers: the login times out after a second,
            // long enough for the progress form to be seen.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the operating system choose a free port, and LocalEndpoint reports that
            // port once Start has run.
            silent.Start();
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", string.Format(
                "Data Source=127.0.0.1,{0};Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false",
                ((IPEndPoint)silent.LocalEndpoint).Port));
            Assert.True(MigrationEngine.ConnectionStringAvailable);
            ProgressForm progress = null;
            bool resultShown = false;
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // Ticks inside the modal loops: keeps the progress form, closes the result message box
            // (and anything left open past the deadline).
            using (Timer timer = new Timer { Interval = 100 })
            using (MainForm form = new MainForm())
            {
                timer.Tick += delegate
                {
                    // The open forms are copied with ToList first, because closing a form while
                    // enumerating Application.OpenForms would change the collection being
                    // enumerated.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (open is ProgressForm)
                            progress = (ProgressForm)open;
                        else if (open.GetType().Name == "MessageBoxForm" || (DateTime.Now > deadline && open != form))
                        {
                            // The |= keeps the flag true once any message box has been seen, even
                            // if later ticks close only leftover forms.
                            resultShown |= open.GetType().Name == "MessageBoxForm";
                            open.Close();
                        }
                    }
                };
                timer.Start();
                // The click below runs while the modal windows are open, and the timer's ticks
                // close them so that the click can return.
                form.Show();
                ((Button)form.Controls.Find("buttonStart", true).Single()).PerformClick();
            }
            // The listener is stopped only after the form and timer are disposed, so it still
            // holds the connection for the whole run.
            silent.Stop();

            Assert.NotNull(progress);
            Assert.True(resultShown);
            // The result must be an error with some text: anything but the success message.
            Assert.Equal(MessageBoxIcon.Error, progress.ResultIcon);
            Assert.NotEqual("", progress.ResultText);
            Assert.NotEqual("The NetFlow data migration completed successfully.", progress.ResultText);
        }
    }
}
