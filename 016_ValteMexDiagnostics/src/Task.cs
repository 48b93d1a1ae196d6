/*
 * Base for every task kind. Subclasses supply Description and Run, and share helpers for reading
 * required or optional XML attributes and for copying a file into the zip as a named entry.
 */
using System;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics
{
    abstract class Task
    {
        #region Properties

        /// <summary>
        /// TaskGroup sets this after construction to the task file's folder, so it is not yet set
        /// while a subclass constructor runs.
        /// </summary>
        public DirectoryInfo RootDirectory
        {
            get { return rootDirectory; }
            set { rootDirectory = value; }
        }

        public abstract string Description
        {
            get;
        }

        #endregion

        static readonly ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        #region Members

        private DirectoryInfo rootDirectory;

        #endregion

        #region Methods

        public abstract void Run(ZipOutputStream zipStream);

        protected void AddFileToZip(string filePath, string zipEntryName, ZipOutputStream zipStream)
        {
            ZipEntry entry = new ZipEntry(zipEntryName);

            entry.DateTime = File.GetLastWriteTime(filePath);

            byte[] buffer = new byte[4096];

            try
            {
                // FileShare.ReadWrite lets a file that another process still holds open for
                // writing be read. The entry is started only after the open succeeds, so a failed
                // open adds nothing to the zip and is only logged.
                using (FileStream fileStream =
                    File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    zipStream.PutNextEntry(entry);
                    StreamUtils.Copy(fileStream, zipStream, buffer);
                }
            }
            catch (IOException ex)
            {
                log.Error("Unable to add " + filePath + " to the zip file.", ex);
            }

        }

        /// <summary>
        /// A missing required attribute throws ArgumentException naming it. A missing optional one
        /// returns an empty string, just as a present but empty value does.
        /// </summary>
        protected string GetAttribute(XmlNode configuration, string attributeName, bool optional)
        {
            XmlAttribute attribute = configuration.Attributes[attributeName];

            if (attribute == null)
            {
                if (!optional)
                    throw new ArgumentException("Missing required XML attribute.", attributeName);

                return "";
            }

            return attribute.Value;
        }
        #endregion

    }
}
