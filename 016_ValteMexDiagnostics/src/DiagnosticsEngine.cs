/*
 * Collects the task groups found in one directory and runs all their tasks into a single zip file,
 * reporting progress as it goes. The constructor loads one TaskGroup per file that matches
 * Settings.SettingsFilePattern and sets the default output path. Callers may change OutputZipFile
 * before they call RunTasks. RunTasks walks groups and tasks in load order, raises
 * RunTasksStatusChanged before each task, and lets each task write its entries into the shared
 * ZipOutputStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics
{
    class DiagnosticsEngine
    {
        static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        public event EventHandler<RunTasksStatusChangedEventArgs> RunTasksStatusChanged;

        List<TaskGroup> groups = new List<TaskGroup>();

        public DiagnosticsEngine(DirectoryInfo directoryInfo)
        {
            LoadAllGroups(directoryInfo);
            outputZipFile = Settings.DefaultOutputFile;
        }

        public List<TaskGroup> Groups
        {
            get { return groups; }
        }

        /// <summary>
        /// Name of the zip file to create
        /// </summary>
        public string OutputZipFile
        {
            get { return outputZipFile; }
            set { outputZipFile = value; }
        }
        private string outputZipFile;

        /// <summary>
        /// Total number of tasks in all of the tasks files
        /// </summary>
        public int TotalTaskCount
        {
            get
            {
                int totalTaskCount = 0;

                foreach (TaskGroup group in Groups)
                {
                    totalTaskCount += group.Tasks.Count;
                }

                return totalTaskCount;
            }
        }

        /// <summary>
        /// Clears earlier groups first, so a second call replaces the list rather than adding to
        /// it. Only the given directory is searched, not its subfolders. An exception from a
        /// TaskGroup, such as unreadable XML or a missing required attribute, stops the load.
        /// </summary>
        public void LoadAllGroups(DirectoryInfo directoryInfo)
        {
            groups.Clear();
            TaskGroup group;
            FileInfo[] tasks = directoryInfo.GetFiles(Settings.SettingsFilePattern);
            foreach (FileInfo task in tasks)
            {
                log.InfoFormat("Loading tasks from {0}", task.FullName);
                group = new TaskGroup(task);
                groups.Add(group);
            }
        }

        public void RunTasks()
        {
            // File.Create overwrites any existing file at this path.
            using (Stream fileStream = File.Create(outputZipFile))
            {
                using (ZipOutputStream zipStream = new ZipOutputStream(fileStream))
                {
                    // Level 9 is the highest deflate compression level.
                    zipStream.SetLevel(9);

                    int taskCompleted = 0;

                    int totalTasks = TotalTaskCount;
                    foreach (TaskGroup group in Groups)
                    {
                        foreach (Task task in group.Tasks)
                        {
                            // The percentage is computed before the task runs, so four tasks
                            // report 0, 25, 50 and 75, and 100 is never raised here. When
                            // totalTasks is 0 the loop body never runs, so this division is not
                            // reached.
                            double percentCompleted = ((double)taskCompleted / (double)totalTasks) * 100.0;

                            RaiseRunTasksStatusChanged((int)percentCompleted, task.Description);

                            RunTask(task, zipStream);

                            taskCompleted++;
                        }
                    }
                }
            }
        }

        static void RunTask(Task task, ZipOutputStream zipStream)
        {
            // Catching here keeps one failing task from stopping the remaining tasks or leaving
            // the zip unfinished.
            try
            {
                task.Run(zipStream);
            }
            catch (Exception ex)
            {
				log.Error("Error trying to run task: " + task.Description, ex);
            }
        }

        private void RaiseRunTasksStatusChanged(int percentCompleted, string status)
        {
            if (RunTasksStatusChanged != null)
            {
                RunTasksStatusChanged(this, new RunTasksStatusChangedEventArgs(percentCompleted, status));
            }
        }
    }
}
