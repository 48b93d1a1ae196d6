/*
 * Copies the files that match a search pattern into one folder of the diagnostics zip, each under
 * its own file name. The pattern is resolved against RootDirectory, which TaskGroup sets to the
 * folder of the task file.
 */
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics
{
    class FileCopyTask : Task
    {
        static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        #region Properties

        public override string Description
        {
            get { return description; }
        }

        #endregion

        #region Members

        private string description;

        private string sourceFiles;

        private string outputFolder;

        #endregion

        #region Constructor

        public FileCopyTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            sourceFiles = GetAttribute(node, "Source", false);
            outputFolder = GetAttribute(node, "OutputFolder", false);
        }

        #endregion

        #region Methods

        public override void Run(ZipOutputStream zipStream)
        {
            // GetFiles with a pattern searches only the top directory. When nothing matches, no
            // entries are added and no error is raised.
            FileInfo[] files = RootDirectory.GetFiles(sourceFiles);

            foreach (FileInfo file in files)
            {
                // An OutputFolder of Logs and a file app.log give the entry name Logs\app.log on
                // Windows.
                string outputFile = Path.Combine(outputFolder, file.Name);
                log.DebugFormat("Adding {0} as {1} to zip file.", file.FullName, outputFile);
                AddFileToZip(file.FullName, outputFile, zipStream);
            }

        }

        #endregion
    }
}
