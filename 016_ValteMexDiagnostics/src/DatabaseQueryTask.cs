/*
 * Runs one SQL query taken from a task element and stores its result as a CSV entry in the
 * diagnostics zip. The constructor reads the description, the zip entry name and the query text.
 * Run fills a DataTable over a new connection, writes it to a temporary file through
 * DatabaseFunctions.DataTableToCSV, and copies that file into the zip through the base class.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Orion.Common;

namespace ValteMex.Diagnostics
{
    class DatabaseQueryTask : Task
    {
        static readonly new ValteMex.Logging.Log log = new ValteMex.Logging.Log();

        #region Properties

        public override string Description
        {
            get { return description; }
        }

        #endregion

        #region Members

        private string description;

        private string outputFile;

        private string query;

        #endregion

        #region Constructor

        /// <summary>
        /// Description and OutputFile are both required, so a missing one makes GetAttribute throw
        /// ArgumentException. The query is the element's whole inner text.
        /// </summary>
        public DatabaseQueryTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);

            string optionalValue = GetAttribute(node, "OutputFile", false);

            outputFile = optionalValue;

            query = node.InnerText;
        }

        #endregion

        #region Methods

        public override void Run(ZipOutputStream zipStream)
        {

            log.DebugFormat("Querying database: {0}", description);
            try
            {

                //get results for this query
                DataTable dataTable = new DataTable();
                using (SqlConnection conn = DatabaseFunctions.OpenNewDatabaseConnection())
                {
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(query, conn);
                    // A timeout of zero lets the command run with no time limit, so long
                    // diagnostic queries are not cut off.
                    dataAdapter.SelectCommand.CommandTimeout = 0;
                    dataAdapter.Fill(dataTable);
                }

                // First log to a temporary file, then add that to the zip file
                string tempFile = Path.GetTempFileName();
                try
                {
                    using (StreamWriter csvFile = File.CreateText(tempFile))
                        DatabaseFunctions.DataTableToCSV(dataTable, csvFile);

                    AddFileToZip(tempFile, outputFile, zipStream);
                }
                finally
                {
                    try
                    {
                        // Delete errors are swallowed so that a leftover temp file cannot replace
                        // the outcome of the export.
                        File.Delete(tempFile);
                    }
                    catch
                    { }
                }
            }
			catch (Exception ex)
			{
				// Failures in the query, CSV or zip steps end here, so Run returns normally and
				// the engine goes on to the next task.
				log.Error("Failed to query the database (" + description + ")", ex);
			}
		}

        #endregion
    }
}
