/*
 * Turns one task file into a list of tasks. Each child of the root element becomes a task through
 * TaskFactory; its element name picks the type, and its attributes and text configure it.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace ValteMex.Diagnostics
{
    class TaskGroup
    {
        static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        #region Properties

        public List<Task> Tasks
        {
            get { return tasks; }
        }

        public string Description
        {
            get { return description; }
        }

        #endregion

        #region Members

        private List<Task> tasks = new List<Task>();
        private string description;
        #endregion

        #region Constructor

        public TaskGroup(FileInfo fileInfo)
        {
            Load(fileInfo);
        }

        #endregion

        #region Methods

        private void Load(FileInfo fileInfo)
        {
            tasks.Clear();

            XmlDocument doc = new XmlDocument();

            // Load and parse errors propagate, as does an ArgumentException from a task
            // constructor, and either one aborts the whole group.
            doc.Load(fileInfo.FullName);


            // Without a Description attribute on the root, the file name minus its extension is
            // used, so sql.diagnostics becomes sql.
            XmlAttribute attribute = doc.DocumentElement.Attributes["Description"];

            if (attribute == null)
            {
                description = Path.GetFileNameWithoutExtension(fileInfo.Name);
            }
            else
            {
                description = attribute.Value;
            }

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                Task task = TaskFactory.CreateTask(node.Name, node);
                if (task != null)
                {
                    // RootDirectory is set here, after construction, so file patterns resolve
                    // relative to the task file's folder.
                    task.RootDirectory = fileInfo.Directory;
                    tasks.Add(task);
                }
            }
        }

        #endregion
    }
}
