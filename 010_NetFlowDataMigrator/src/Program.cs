/*
 * Configures logging and shows an error box and exits when no database connection string can be
 * read. Otherwise it starts the main form's message loop.
 */
using System;
using System.Windows.Forms;
using ValteMex.Logging;

namespace NetFlowDataMigrator
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Log.Configure("");

            // The check runs before any window exists, so a missing configuration never shows the
            // main form.
            if (!MigrationEngine.ConnectionStringAvailable)
            {
                string message = ("Unable to determine the database to use.  This utility must be run from the NetFlowTrafficAnalysis directory.");

                MessageBox.Show(message, "NetFlow Data Migrator", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
