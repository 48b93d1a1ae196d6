using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NetflowDatabaseMaintenance;
using Xunit;

namespace NetFlow.Tests
{
    [Collection("Desktop")]
    public class Part009Tests
    {
        private const string NoServer = "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false";

        private static string TextOf(Form form, string name)
        {
            return form.Controls.Find(name, true).Single().Text;
        }

        [Fact]
        public void WizardWalksStartupOptionsBackProgressAndFinal()
        {
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", NoServer);
            using (MainForm form = new MainForm())
            {
                form.Show();
                Button next = (Button)form.Controls.Find("btnNext", true).Single();
                Assert.Contains("SQL server:\t127.0.0.1,1", TextOf(form, "txtBoxInfoText"));

                next.PerformClick();
                Assert.Equal("Select Maintenance Actions", TextOf(form, "lblBanner"));
                ((Button)form.Controls.Find("btnBack", true).Single()).PerformClick();
                Assert.Equal("Welcome to the NetFlow Database Maintenance Wizard", TextOf(form, "lblBanner"));
                next.PerformClick();

                // The run goes on the worker thread and reports through Invoke, so messages are pumped.
                next.PerformClick();
                DateTime deadline = DateTime.Now.AddSeconds(20);
                while (!TextOf(form, "tbProgressInfo").Contains("successfully completed") && DateTime.Now < deadline)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                string[] lines = TextOf(form, "tbProgressInfo").Replace("\r", "").Split('\n');
                Assert.Equal(new[]
                {
                    "Database Maintenance started...",
                    "Stopping service...Done",
                    "Removing expired flows ... Failed",
                    "Compressing database ...Failed",
                    "Re-indexing NetFlow data tables...Failed",
                    "The NetFlow Database Maintenance Wizard has successfully completed"
                }, lines);
                Assert.True(next.Enabled);
                // The scene shows whole (its progress bar inside the body row) and the frame fills the form.
                Control scene = form.Controls.Find("progressBar1", true).Single().Parent;
                Assert.InRange(scene.Bottom, 0, scene.Parent.ClientSize.Height);
                Assert.Equal(form.ClientSize.Height, form.Controls[0].Height);

                next.PerformClick();
                Assert.Equal("NetFlow Database Maintenance Completed", TextOf(form, "lblBanner"));
                Assert.Equal("Done", TextOf(form, "btnCancel"));
            }
        }

        [Fact]
        public void OptionsHandEachOperationTheArgumentsItsMethodTakes()
        {
            // MaintenanceHelper invokes the private method named by each key with the values as they are:
            // a value of another type (a double for a float) fails the operation before it reaches the database.
            foreach (var operation in new NetflowDatabaseMaintenance.Scenes.MaintenanceOptionsScene().GetOperationsList())
            {
                MethodInfo method = typeof(MaintenanceHelper).GetMethod(operation.Key, BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal(method.GetParameters().Select(p => p.ParameterType), (operation.Value ?? new object[0]).Select(v => v.GetType()));
            }
        }
    }

    /// <summary>
    /// Windows of the desktop programs run alone: under Mono a modal dialog on one test thread
    /// disables the forms of the others.
    /// </summary>
    [CollectionDefinition("Desktop", DisableParallelization = true)]
    public class DesktopCollection
    {
    }
}
