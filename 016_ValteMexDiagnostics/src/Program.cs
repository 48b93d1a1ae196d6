/*
 * Entry point that loads task groups from the folder holding the executable. With a first
 * argument, it runs all tasks at once into that zip path. With no arguments, it opens MainForm.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using ValteMex.Logging;

namespace ValteMex.Diagnostics
{
    static class Program
    {
        static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            ValteMex.Logging.Log.Configure("");
            string directoryName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            DiagnosticsEngine engine = new DiagnosticsEngine(new DirectoryInfo(directoryName));

            log.DebugFormat("{0} task groups loaded from {1}", engine.Groups.Count, directoryName);

            // In command-line mode RunTasks runs on this thread with no progress display, and an
            // exception from it is not caught here.
            if (args.Length > 0)
            {
                engine.OutputZipFile = args[0];
                string message = string.Format("Diagnostics will be generated to {0}", engine.OutputZipFile);
                log.Info(message);
                Console.WriteLine(message);
                engine.RunTasks();
            }
            else
            { 
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm(engine));
            }
        }
    }
}
