/*
 * Exports one Windows event log as CSV into the diagnostics zip. The constructor reads the log
 * name, the zip entry name and an optional entry cap from the task element. Run writes the entries
 * to a temporary file through DumpLog and copies that file into the zip. It deletes the temp file
 * afterwards and logs failures rather than throwing them.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Orion.Common;

namespace ValteMex.Diagnostics
{
    class EventLogTask : Task
    {
        static readonly new ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        #region Properties

        public override string Description
        {
            get { return string.Format("{0} Event Log", logName); }
        }

        #endregion

        #region Members

        private string logName;

        private string outputFile;

        private int maxEntryCount;

        #endregion

        #region Constructor

        public EventLogTask(XmlNode node)
        {
            logName = GetAttribute(node, "LogName", false);
            outputFile = GetAttribute(node, "OutputFile", false);

            // Only MaxEntryCount is optional. A missing value comes back as an empty string and
            // leaves the field at its default 0, which means no cap. Text that is not a number
            // also falls back to 0.
            string tempMaxEntryCount = GetAttribute(node, "MaxEntryCount", true);

            // MaxEntryCount is optional, default to 0
            if (tempMaxEntryCount.Length > 0)
            {
                try
                {
                    maxEntryCount = Convert.ToInt32(tempMaxEntryCount);
                }
                catch (FormatException)
                {
                    maxEntryCount = 0;
                }
            }

        }

        #endregion

        #region Methods

        public override void Run(ZipOutputStream zipStream)
        {
            log.DebugFormat("Exporting {0} event log", logName);
            // First log to a temporary file, then add that to the zip file
            string tempFile = Path.GetTempFileName();
            try
            {
                using (StreamWriter csvFile = File.CreateText(tempFile))
                    DumpLog(csvFile);

                AddFileToZip(tempFile, outputFile, zipStream);
            }
			catch (Exception ex)
			{
				log.Error("Failed to export the " + logName + " evtn log.", ex);
			}
			finally
			{
				try
				{
					File.Delete(tempFile);
				}
				catch
				{ }
			}
		}

        /// <summary>
        /// Inside this method, log names the EventLog being read, not the class's logger.
        /// </summary>
        private void DumpLog(StreamWriter csvFile)
        {
            EventLog log = new EventLog(logName);

            int entryCounter = 0;

            // Dump the column headers
            csvFile.WriteLine("Entry Type, Generated Time, Source, Category, Computer, Message");

            EventLogEntryCollection entries = log.Entries;

            // The collection is walked from its last index down to 0, so when a cap applies it
            // keeps the entries at the end of the collection.
            for (int i = entries.Count - 1; i >= 0; --i)
            {
                EventLogEntry entry = entries[i];

                // Tuck each entry away on the CSV file
                AddCsvEntry(csvFile, entry.EntryType.ToString());
                AddCsvEntry(csvFile, entry.TimeGenerated.ToString());
                AddCsvEntry(csvFile, entry.Source);
                AddCsvEntry(csvFile, entry.Category);
                AddCsvEntry(csvFile, entry.MachineName);
                AddCsvEntry(csvFile, entry.Message);

                csvFile.WriteLine();

                entryCounter++;

                // MaxEntryCount 5 yields 5 rows; the default 0 exports every entry.
                if (maxEntryCount > 0 && entryCounter >= maxEntryCount)
                    break;
            }
        }

        /// <summary>
        /// Every field, the last one included, is followed by a comma, so each data row carries six
        /// commas while the header line has five.
        /// </summary>
        private void AddCsvEntry(StreamWriter csvFile, string s)
        {
            csvFile.Write(DatabaseFunctions.EscapeCsvString(s) + ",");
        }

        #endregion

    }
}
