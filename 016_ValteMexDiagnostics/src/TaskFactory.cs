/*
 * Maps a task element's name to a task class without regard to case, so Database, FILES and
 * eventLog all match.
 */
using System;
using System.Xml;

namespace ValteMex.Diagnostics
{
    class TaskFactory
    {
        static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();
        #region Constructor

        #endregion

        #region Methods

        public static Task CreateTask(string taskType, XmlNode settingsNode)
        {
            log.DebugFormat("Creating task: {0}", taskType);
            // Null and empty names throw before the switch is reached.
            if (taskType == null)
                throw new ArgumentNullException("taskType");

            if (taskType == "")
                throw new ArgumentException("Task Type can not be empty", "taskType");

            switch (taskType.ToLowerInvariant())
            {
                case "database":
                    return new DatabaseQueryTask(settingsNode);

                case "files":
                    return new FileCopyTask(settingsNode);

                case "eventlog":
                    return new EventLogTask(settingsNode);

                // Unknown names return null after a warning, including the #comment name that
                // XmlDocument gives comment nodes, and TaskGroup skips them.
                default:
                    log.WarnFormat("Unrecognized Task Type: {0}", taskType);
                    return null;
            }
        }


        #endregion
    }
}
