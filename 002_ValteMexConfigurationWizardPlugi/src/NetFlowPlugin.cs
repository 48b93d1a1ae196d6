/*
 * Configures the NetFlow Traffic Analyzer module inside the Orion configuration wizard through
 * three components: the database (scripts, a bulk-loaded IP-to-country table and poller
 * templates), the website (deployment plus AJAX settings) and a Windows service. DoConfigure
 * dispatches on each component's ID, matching the IDs registered in NetFlowPluginInfo. When the
 * wizard asks for plugin info, the plugin also registers itself as a WinForms message filter.
 * Clicks on the wizard's Next button and Enter key presses then trigger a database version check.
 * That check may warn the user, exit the wizard, or set a flag that makes every later DoConfigure
 * call return without doing anything.
 */
using System;
using System.Collections.Generic;
using ValteMex.ConfigurationWizard.Common;
using Progress = ValteMex.ConfigurationWizard.Common.ConfigurationProgressDelegate;
using Log = ValteMex.ConfigurationWizard.Common.ConfigurationLogDelegate;
using System.Diagnostics;
using System.ServiceProcess;
using System.Data;
using System.Reflection;
using ValteMex.ConfigurationWizard.Plugin.Common;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ValteMex.NPM.DAL;
using ValteMex.NPM.Base;
using System.IO;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.Drawing.Imaging;

namespace ValteMex.ConfigurationWizard.Plugin.NetFlow
{
    /// <summary>
    /// Implements IMessageFilter so it can inspect wizard window messages before they are
    /// dispatched; see PreFilterMessage.
    /// </summary>
    class NetFlowPlugin : OrionConfigPlugin, IMessageFilter
	{
		private const string ServiceExecutable = "NetFlowTrafficAnalysis\\NetFlowService.exe";

        private const string WarningMessage_LongBackgroundUpdate = "The performance improvements featured in this version of Orion NetFlow Traffic Analyzer require significant reconfiguration of your Orion database.\r\n" +
                                                              "To minimize any interruption to your current network monitoring, Orion NetFlow Traffic Analyzer will perform these upgrades in the background.\r\n" +
                                                              "However, until all database upgrades are complete, some Orion views, resources, and reports may temporarily display incomplete information.\r\n\r\n" +
                                                              "WARNING: Backup your database before proceeding, this database upgrade is irreversible.\r\n\r\n" +
                                                              "Do you want to continue with this upgrade?";
        /// <summary>
        /// Shown by CheckWarningMessage when the existing database reports a version below
        /// VersionNumber_Previous.
        /// </summary>
        private const string WarningMessage_OverOneVersion = "Your Orion NTA database is not an Orion NTA 3.1 database. \r\nBefore upgrading to Orion NTA 3.5 you must install Orion NTA 3.1.\r\nPlease update your current installation to Orion NTA version 3.1, and then rerun your upgrade.. \r\nNetflow Traffic Analysis configuration is not possible and will be skipped.\r\n\r\n" +
                                                            "Do you want to continue with this upgrade?";
        /// <summary>
        /// Database versions as returned by GetNetflowDbVersion. For example, a reported 17
        /// triggers the warning, while 18 or 20 does not.
        /// </summary>
        private const int VersionNumber_Previous = 18;
        private const int VersionNumber_Current = 20;

        /// <summary>
        /// _bskipconfiguration is set by CheckWarningMessage once an outdated database is detected,
        /// and it makes DoConfigure return immediately for every component. Both flags are reset at
        /// the start of each check.
        /// </summary>
        private bool _bwarningshowed = false;
        private bool _bskipconfiguration = false;

        private readonly IPluginInfo _info;
        /// <summary>
        /// Window handle of the wizard's Next button, cached as a 64-bit value by PreFilterMessage;
        /// 0 means the button has not been found yet.
        /// </summary>
        private long btnhandle = 0;
        /// <summary>
        /// Win32 message and virtual-key codes that PreFilterMessage compares against Message.Msg
        /// and WParam.
        /// </summary>
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x101;
        private const int VK_RETURN = 0x0D;
        private const int VK_SPACE = 0x20;
        private Button btncontrol = null;

        public NetFlowPlugin()
        {
            _info = new NetFlowPluginInfo(500, "NetFlow Traffic Analyzer",
                @"This module configures the Orion NetFlow Traffic Analyzer module.");
        }

        protected override void DoConfigure(IOrionConfigHost host, IComponentInfo component, Progress progress,
                                         Log log)
        {
            // The skip flag is set after the user was warned about an outdated database, whether
            // they chose to continue or not.
            if (_bskipconfiguration) return;

            switch (component.ComponentId)
            {
                case 1:
                    ConfigureDatabase(host, progress, log);
                    break;
                case 2:
                    ConfigureWebsite(host, progress, log);
                    break;
                case 3:
                    ConfigureService(host, progress, log);
                    break;
                default:
                    // Any ID other than the three registered in NetFlowPluginInfo is rejected.
                    throw new ArgumentOutOfRangeException("component.ComponentId");
            }
        }

        protected override IPluginInfo GetPluginInfo()
        {
            // Removing the filter first keeps repeated GetPluginInfo calls from registering it
            // more than once, which would make PreFilterMessage run several times per message.
            System.Windows.Forms.Application.RemoveMessageFilter(this);
            System.Windows.Forms.Application.AddMessageFilter(this);

			return _info;
        }

		private void ConfigureDatabase(IOrionConfigHost host, Progress progress, Log log)
		{
            System.Windows.Forms.Control progresspage = null;
            System.Windows.Forms.Label lbinfo = null;
            // The control lookup goes through Invoke so it runs on the thread that owns the first
            // open form, as WinForms controls require.
            if (_bwarningshowed && System.Windows.Forms.Application.OpenForms.Count>0)
            {
                System.Windows.Forms.Form wizardform = System.Windows.Forms.Application.OpenForms[0];
                wizardform.Invoke(new MethodInvoker(delegate()
                {
                    progresspage = FindChildControl(wizardform, "ConfigurationProgressScene");
                }));

            }


			// Consts paths are appended directly to ApplicationPath, which therefore must end with
			// a separator.
			string commonScriptPath = host.Info.ApplicationPath + Consts.FILE_NAME_DBSTRUCTURE;
			string learnedDataScriptPath = host.Info.ApplicationPath + Consts.FILE_NAME_DBSCHEME;
			string resourceConfigPath = host.Info.ApplicationPath + Consts.FILE_PATH_INITIAL_CONFIGURATION;

			ModuleHelper.ConfigureDatabase(host, progress, log, commonScriptPath, learnedDataScriptPath, resourceConfigPath);
            // IP2Country is loaded only if the table is empty. File fields 1, 2, 5 and 6 go to
            // destination columns 0 to 3, typed by the prototype values as long, long, string and
            // string.
            BulkInsertCsvFile(host, log, "IP2Country", host.Info.ApplicationPath + Consts.FILE_NAME_DBFILE_IP2COUNTRY, new object[] { Int64.MinValue, Int64.MinValue, String.Empty, String.Empty }, 1, 2, 5, 6);

            // Template import failures are logged inside ImportUPollerTemplates and do not stop
            // this method.
            ImportUPollerTemplates(host, log, host.Info.ApplicationPath + Consts.DIRECTORY_NAME_UPOLLER_TEMPLATES);
            if (progresspage!=null)
            {
                System.Windows.Forms.Form wizardform = System.Windows.Forms.Application.OpenForms[0];
                wizardform.Invoke(new MethodInvoker(delegate()
                {
                    progresspage.Controls.Remove(lbinfo);
                }));
            }
		}
        /// <summary>
        /// Loads a comma-separated file into an empty table with SqlBulkCopy. columnsType holds one
        /// prototype value per destination column, and its runtime type (int, long or string)
        /// selects the parser. When columns is given, columns[k] is the file field index that feeds
        /// destination column k. Without columns, file fields map one to one. Apart from the
        /// argument checks at the top, errors are logged rather than thrown.
        /// </summary>
        private void BulkInsertCsvFile(IOrionConfigHost host, Log log, string destinationtable, string filename, object[] columnsType, params int[] columns)
        {
            if (host == null)
                throw new ArgumentNullException("host");
            if (columnsType == null)
                throw new ArgumentNullException("columnsType");
            if (log == null)
                throw new ArgumentNullException("log");
			// When a mapping is given, it must have exactly one entry per prototype.
			if (columns.Length != 0 && columns.Length != columnsType.Length)
                throw new ArgumentOutOfRangeException("columnsType");

            log.Invoke(string.Format("BulkInsert file {0} to table {1}", filename, destinationtable), LogType.LogOnly);
            try
            {
                using (IDbConnection dbConnection = CreateDbConnection(host))
                {
                    bool bShouldInsert = false;
                    using (IDbCommand cmdcheck = dbConnection.CreateCommand())
                    {
                        // Brackets in the table name are doubled so the name stays a single
                        // bracketed identifier. COUNT returns an int, which the cast below
                        // unboxes.
                        cmdcheck.CommandText = string.Format("SELECT COUNT(1) FROM [{0}]", destinationtable.Replace("]", "]]"));
                        object o = cmdcheck.ExecuteScalar();
                        // Any existing row means the table was already filled, so rerunning the
                        // wizard does not insert duplicates.
                        bShouldInsert = 0 == (int)o;
                    }
                    if (bShouldInsert)
                    {
                        StreamReader sr = new StreamReader(filename);
                        // The first line fixes the field count here and is then parsed as the
                        // first data row, because rowdesc starts as filedesc; the file has no
                        // header line.
                        string filedesc = sr.ReadLine();
                        string[] colnamess = filedesc.Split(',');

                        DataTable dt = new DataTable();

                        // Without a mapping, the file must have exactly as many fields as
                        // prototypes; with a mapping, it needs at least as many fields as mapped
                        // entries.
                        if ((colnamess.Length != columnsType.Length && columns.Length == 0) ||
                            (columns.Length != 0 && colnamess.Length < columns.Length))
                        {
                            throw new ArgumentOutOfRangeException("columnsType");
                        }

                        int nodeIndex = 0;
                        // Destination columns are added in file-field order, for listed fields
                        // only. For example, with columns {1,2,5,6} and a 7-field line, fields 1,
                        // 2, 5 and 6 create columns 0 to 3, and fields 0, 3 and 4 are skipped.
                        // Values are later stored at their position in columns, so columns must be
                        // ascending for types and values to line up.
                        for (int i = 0; i < colnamess.Length; i++)
                        {
                            nodeIndex = i;
                            if (columns.Length != 0)
                            {
                                if ((nodeIndex = Array.IndexOf(columns, i)) == -1)
                                    continue;
                            }
                            // No column mapping is set on the SqlBulkCopy below, so it copies by
                            // ordinal: the destination table's columns must follow this order and
                            // these types.
                            dt.Columns.Add(new DataColumn("", columnsType[nodeIndex].GetType()));
                        }

                        string rowdesc = filedesc;
                        DataRow dr;
                        while (true)
                        {
                            dr = dt.NewRow();
                            // Fields are split on every comma, so quoted values must not contain
                            // commas.
                            colnamess = rowdesc.Split(',');
                            for (int c = 0; c < colnamess.Length; c++)
                            {
                                // nodeIndex becomes the destination column for field c: its
                                // position in columns, or c itself when there is no mapping.
                                // Unlisted fields are skipped. columns[nodeIndex] equals c, so
                                // both branches below read field c.
                                nodeIndex = Array.IndexOf<int>(columns, c);
                                if (columns.Length == 0 && nodeIndex == -1)
                                {
                                    nodeIndex = c;
                                }
                                else if (nodeIndex == -1)
                                    continue;

                                string oriitem;
                                if (columns.Length != 0)
                                    oriitem = colnamess[columns[nodeIndex]];
                                else
                                    oriitem = colnamess[nodeIndex];

                                object item;
                                // NumberStyles.Float with the invariant culture accepts a sign, a
                                // decimal point and an exponent, so 1e3 parses as 1000, but the
                                // value must still fit the integer type. String fields lose every
                                // leading and trailing double quote.
                                if (columnsType[nodeIndex] is int)
                                    item = Int32.Parse(oriitem, System.Globalization.NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                                else if (columnsType[nodeIndex] is long)
                                    item = Int64.Parse(oriitem, System.Globalization.NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                                else if (columnsType[nodeIndex] is string)
                                    item = oriitem.Trim('"');
                                else
                                {
                                    // Any other prototype type aborts the whole load; the catch
                                    // below logs it and nothing is inserted.
                                    throw new ArgumentException(string.Format("Column mapping {0} was {1}", nodeIndex, columnsType[nodeIndex]));
                                }
                                dr[nodeIndex] = item;
                            }
                            dt.Rows.Add(dr);

							// EndOfStream is checked after the row is added, so the last line is
							// always included, and a one-line file yields one row.
							if (sr.EndOfStream)
								break;

							rowdesc = sr.ReadLine();
                        }
                        // Bulk copy needs a SqlConnection. For any other IDbConnection, the parsed
                        // rows are discarded and an error is logged.
                        SqlConnection sqlConnection = dbConnection as SqlConnection;
                        if (sqlConnection != null)
                        {
                            using (SqlBulkCopy sbc = new SqlBulkCopy(sqlConnection))
                            {
                                sbc.DestinationTableName = destinationtable;
                                // Rows are sent to the server in batches of 5000.
                                sbc.BatchSize = 5000;
                                sbc.WriteToServer(dt);
                            }
                            log.Invoke(string.Format("Inserted {0} rows to table {1}", dt.Rows.Count, destinationtable), LogType.LogOnly);
                        }
                        else
                        {
                            log.Invoke("Database connection is not SqlConnection", LogType.LogAndError);
                        }
                    }
                    else
                    {
                        log.Invoke("Destination table is not empty, bulkInsert is skipped", LogType.LogOnly);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with message and stack trace but not rethrown, so database
                // configuration carries on without the data.
                log.Invoke(ex.Message, LogType.LogAndError);
                log.Invoke(ex.StackTrace, LogType.LogAndError);
            }

            log.Invoke(string.Format("BulkInsert file {0} finished", filename), LogType.LogOnly);
        }

        /// <summary>
        /// Imports every *.xml file in directory as a poller template into the database, in the
        /// order GetFiles returns them. A missing directory is only logged. The loop sits inside a
        /// single try, so the first failing file stops the rest. The error is logged rather than
        /// thrown, and once the try is entered the finally always logs completion.
        /// </summary>
        public static void ImportUPollerTemplates(IOrionConfigHost host, Log log, string directory)
        {
            if (host == null)
                throw new ArgumentNullException("host");
            if (String.IsNullOrEmpty(directory))
                throw new ArgumentNullException("directory");
            if (!Directory.Exists(directory))
            {
                log.Invoke(string.Format("Directory {0} doesn't exist", directory), LogType.LogOnly);
                return;
            }

            log.Invoke(string.Format("Importing NTA templates from directory... {0}", directory), LogType.LogOnly);

            try
            {
                // One schema loader and one manager serve all files.
                PollerSchema schema = new PollerSchema();
                PollerSchemaManager mgr = new PollerSchemaManager();
                PollerSchemaTemplate template;
                foreach (string file in Directory.GetFiles(directory, "*.xml"))
                {
                    log.Invoke(string.Format("Importing NTA template... {0}", file), LogType.LogOnly);
                    template = schema.LoadFile(file);
                    mgr.SaveTemplateToDB(template);
                }
            }
            catch (Exception ex)
            {
                log.Invoke("Importing NTA templates failed!", LogType.LogAndError);
                log.Invoke(ex.ToString(), LogType.LogAndError);
            }
            finally
            {
                log.Invoke("Importing NTA templates done", LogType.LogOnly);
            }
        }

        /// <summary>
        /// Runs ValteMex.NPM.Utils.exe from ApplicationPath once per *.xml file, passing operation
        /// and the quoted file path, then logs its exit code and standard output. Unlike
        /// ImportUPollerTemplates, any failure while starting or waiting for the tool is logged and
        /// rethrown, which ends the loop.
        /// </summary>
        private void ExecuteUPollerTemplate(IOrionConfigHost host, Log log, string operation, string directory)
        {
            if (host == null)
                throw new ArgumentNullException("host");
            if (String.IsNullOrEmpty(directory))
                throw new ArgumentNullException("directory");
            if (!Directory.Exists(directory))
            {
                log.Invoke(string.Format("Directory {0} doesn't exist", directory), LogType.LogOnly);
                return;
            }

            Process process;
            string output;

            foreach (string file in Directory.GetFiles(directory, "*.xml"))
            {
                process = new Process();
                process.StartInfo.FileName = host.Info.ApplicationPath + "ValteMex.NPM.Utils.exe";
                process.StartInfo.Arguments = string.Format("{0} \"{1}\"", operation, file);
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                // Redirecting output requires UseShellExecute to be false. The captured text is
                // read after the process exits and written to the log.
                process.StartInfo.RedirectStandardOutput = true;

                log.Invoke(string.Format("UPoller operation {0} {1}", process.StartInfo.FileName, process.StartInfo.Arguments), LogType.LogOnly);

                try
                {
                    process.Start();
                    process.WaitForExit();
                    output = process.StandardOutput.ReadToEnd();
                    log.Invoke(string.Format("Exit code ... {0} ... {1}", process.ExitCode, output), LogType.LogOnly);
                }
                catch (Exception ex)
                {
                    log.Invoke(string.Format("Failed to run {0}", ex.Message), LogType.LogAndError);
                    throw;
                }
            }
        }
		private void ConfigureWebsite(IOrionConfigHost host, Progress progress, Log log)
		{
			string ApplicationURL = @"NetFlow";
			string ZipDocumentPath = "TrafficAnalysis-WebSite.zip";
			// This is the same file name as Consts.FILE_PATH_INITIAL_CONFIGURATION.
			string backupFile = @"Traffic Analysis Initial Configuration.NPMWebBackup";

			ModuleHelper.ConfigureWebsite(host, progress, log, ApplicationURL, ZipDocumentPath, backupFile);
			// AJAX settings are merged after the module helper has run, using the website folder
			// and ApplicationPath from host.
			AJAXHelper.ConfigureAJAX(host);
		}
		/// <summary>
		/// Registers the COM interop assembly with RegSvcs.exe from the directory of the running
		/// runtime. A missing DLL counts as success. True is returned once the tool exits, whatever
		/// its exit code, and false only when starting or waiting throws.
		/// </summary>
		[Obsolete]
		private bool InstallCOMInterop(string path,Log log)
		{
			string comInteropPath = path + Consts.FILE_NAME_COMINTEROP;
			if (!File.Exists(comInteropPath)) return true;

			string frameworkPath = RuntimeEnvironment.GetRuntimeDirectory();
			string regAsm = Path.Combine(frameworkPath, "RegSvcs.exe");          

			var process = new Process();
			process.StartInfo.FileName = regAsm;
			process.StartInfo.Arguments = string.Format("/appname:\"ValteMex Orion NPM\" /exapp \"{0}\"", comInteropPath);

			try
			{
				log.Invoke(string.Format("Registering COMInterop: {0} {1}", process.StartInfo.FileName, process.StartInfo.Arguments), LogType.LogOnly);
				process.Start();
				process.WaitForExit();
				return true;
			}
			catch (Exception Fault)
			{
				log.Invoke("The wizard was unable to install NetflowComInterop.dll " + Fault.Message, LogType.LogAndError);
				return false;
			}
		}
		private void ConfigureService(IOrionConfigHost host, Progress progress, Log log)
		{
			// Progress reports 0 of 100 before the install and 100 of 100 after. An install
			// failure is only logged as an error, so the wizard carries on.
			progress("Installing ValteMex NetFlow Traffic Analyzer", 0, 100);
			if (InstallService(log, host.Info.ApplicationPath))
			{
				log.Invoke("NetFlow Traffic Analyzer service has been Installed.", LogType.LogOnly);
			}
			else
			{
				log.Invoke("Could not install NetFlow Traffic Analyzer service.", LogType.LogAndError);
			}
			progress("Finished installing ValteMex NetFlow Traffic Analyzer", 100, 100);
		}

		private bool InstallService(Log log, string path)
		{
			// Arguments are the service display name, the service name, and the executable path
			// relative to path.
			return ServiceProcessor.InstallDotNetService(log, path, "ValteMex NetFlow Traffic Analyzer Service",
                                                         "NetFlowService", ServiceExecutable);
		}

		protected IDbConnection CreateDbConnection(IOrionConfigHost host)
		{
			if (host == null)
				throw new ArgumentNullException("host");
			return DatabaseHelper.CreateConnection(
									 host.Info.Database.ServerName,
									 host.Info.Database.DatabaseName,
									 host.Info.Database.User,
									 host.Info.Database.UserPassword,
									 host.Info.Database.UseSQLSecurity);
		}

		/// <summary>
		/// Asks the database function GetNetflowDbVersion for the schema version. Any failure, such
		/// as no connection, a missing function or a result that is not an int, yields -1.
		/// CheckWarningMessage treats -1 as unknown and does not warn.
		/// </summary>
		protected int GetDatabaseVersion(IOrionConfigHost host)
		{
			int dbversion = -1;
			try
			{
				using (IDbConnection conn = this.CreateDbConnection(host))
				{
					using (IDbCommand cmd = conn.CreateCommand())
					{
						cmd.CommandType = CommandType.Text;
						cmd.CommandText = "SELECT dbo.GetNetflowDbVersion()";
						dbversion = (int)cmd.ExecuteScalar();
					}
				}
			}
			catch
			{
				dbversion = -1;
			}
			return dbversion;
		}
        /// <summary>
        /// Depth-first search by name, compared case-insensitively with the invariant culture. ctrl
        /// itself wins over its children, and children are searched in collection order until one
        /// subtree yields a match. A null ctrl or no match returns null.
        /// </summary>
        private System.Windows.Forms.Control FindChildControl(System.Windows.Forms.Control ctrl,string szcontrolname)
        {
            System.Windows.Forms.Control foundctrl = null;
            if (ctrl != null)
            {
                if (0 == string.Compare(ctrl.Name, szcontrolname, StringComparison.InvariantCultureIgnoreCase))
                {
                    foundctrl = ctrl;
                }
                // The search happens in the for loop's iterator: after each empty body, child i is
                // searched and i is advanced, and the condition ends the loop once a match is
                // found.
                for (int i = 0; i < ctrl.Controls.Count && foundctrl == null; foundctrl = FindChildControl(ctrl.Controls[i], szcontrolname), i++) ;
            }

            return foundctrl;
        }
        /// <summary>
        /// Decides whether the user must be warned before configuring. It finds the form named
        /// MainForm, its ConfigurationSummaryScene and that scene's host. The database is checked
        /// only if it is being reconfigured or this plugin still needs configuring. Returns true
        /// only when the user declined and an application exit was requested; PreFilterMessage
        /// passes that result on to swallow the triggering message.
        /// </summary>
        private bool CheckWarningMessage()
        {
            bool bRetValue = false;
            // The flags are reset so a decision from an earlier click does not carry over.
            _bwarningshowed = false;
            _bskipconfiguration = false;

            System.Windows.Forms.Form wizardform = System.Windows.Forms.Application.OpenForms["MainForm"];

            // If no MainForm is open, FindChildControl receives null and returns null, so nothing
            // is checked.
            System.Windows.Forms.Control wizardsummaryform =  FindChildControl(wizardform, "ConfigurationSummaryScene");
            if (null != wizardsummaryform)
            {
                IConfigurationScene contentscene = wizardsummaryform as IConfigurationScene;
                if (null != contentscene)
                {
                    IOrionConfigPlugin plugin = null;
                    //search for this plugin
                    for (int i = 0; i < contentscene.Host.Plugins.Count && plugin == null; i++)
                    {
                        // Reference comparison finds this instance among the host's plugins;
                        // plugin stays null when it is absent.
                        plugin = contentscene.Host.Plugins[i];
                        if (plugin != this)
                            plugin = null;
                    }

                    if (contentscene.Host.Info.ReconfigureDatabase || (plugin != null && (!plugin.Info.IsConfigured && plugin.Info.NeedToConfigure)))
                    {
                        int versionNumber = GetDatabaseVersion(contentscene.Host);
                        // -1 means the version could not be read, so no warning is shown. For
                        // example, 17 warns, while 18 and above do not.
                        if (versionNumber != -1 && versionNumber < VersionNumber_Previous)
                        {
                            // Button2 (No) is the default. Choosing No exits the application, and
                            // either answer marks configuration as skipped for all components.
                            if (MessageBox.Show(WarningMessage_OverOneVersion, _info.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                System.Windows.Forms.Application.Exit(new CancelEventArgs());
                                bRetValue = true;
                            }
                            _bskipconfiguration = true;
                        }
                    }
                }
            }
            return bRetValue;
        }

        /// <summary>
        /// Runs for each message the application's message loop dispatches while the filter is
        /// registered. Returning true stops the message from reaching its window.
        /// </summary>
        public  bool PreFilterMessage(ref Message m)
        {
            bool bRetValue = false;
            // The Next button is looked up lazily once MainForm exists; after its handle is
            // cached, the search is not repeated.
            if (0 == btnhandle && null != System.Windows.Forms.Application.OpenForms["MainForm"])
            {
                btncontrol = (Button)FindChildControl(System.Windows.Forms.Application.OpenForms["MainForm"], "btnNext");
                if (null != btncontrol)
                {
                    btnhandle = btncontrol.Handle.ToInt64();
                }
            }
            if (m.HWnd.ToInt64() == btnhandle)
            {
                // A mouse release, or a space key release, on the Next button runs the check.
                if (m.Msg == WM_LBUTTONUP || (m.Msg == WM_KEYUP && m.WParam.ToInt32() == VK_SPACE))
                {
                    bRetValue = CheckWarningMessage();
                    // When the check set the skip flag and did not request an exit, the click is
                    // also performed programmatically.
                    if (_bskipconfiguration || _bwarningshowed)
                    {
                        if (!bRetValue)
                            btncontrol.PerformClick();
                    }
                }
            }
            // Enter pressed in any window of the application also runs the check, and a true
            // result swallows the key press.
            if (m.Msg == WM_KEYDOWN)
            {
                if (m.WParam.ToInt32() == VK_RETURN)
                {
                    bRetValue = CheckWarningMessage();
                }
            }
            return bRetValue;
        }
    }


	/// <summary>
	/// Registers the three components whose IDs 1, 2 and 3 DoConfigure dispatches on.
	/// </summary>
	class NetFlowPluginInfo : PluginInfo
	{
		public NetFlowPluginInfo(int moduleId, string name, string description)
			: base(moduleId, name, description)
		{
			GetComponents().Add(new ComponentInfo(1, "NetFlow Database", "Database configuration",
												  ComponentType.Database));
            GetComponents().Add(new ComponentInfo(2, "NetFlow Website", "Website configuration",
                                                  ComponentType.Website));
            GetComponents().Add(new ComponentInfo(3, "ValteMex NetFlow Traffic Analyzer Service", "Service configuration",
												  ComponentType.Service));
		}
	}


    public class NetFlowPluginFactory
    {
        /// <summary>
        /// The private constructor means plugins are obtained only through CreatePlugin, which
        /// returns a new instance on each call.
        /// </summary>
        private NetFlowPluginFactory() { }

        public static IOrionConfigPlugin CreatePlugin()
        {
            return new NetFlowPlugin();
        }
    }

	/// <summary>
	/// Relative paths and file names that are appended to the host's ApplicationPath.
	/// </summary>
	static class Consts
	{
		public const string FILE_PATH_INITIAL_CONFIGURATION = @"Traffic Analysis Initial Configuration.NPMWebBackup";
		public const string FILE_PATH_INITIAL_CONFIGURATION_NEW = @"Traffic Analysis Initial Configuration New.NPMWebBackup";
		public const string FILE_NAME_DBSTRUCTURE = @"NetFlowTrafficAnalysis.DBStructure";
		public const string FILE_NAME_DBSCHEME = @"NetFlowDatabaseScheme.dbConfig";
		public const string FILE_NAME_COMINTEROP = @"NetflowTrafficAnalysis\NetflowCOMInterop.dll";
		public const string FILE_NAME_WEBSITEZIP = @"TrafficAnalysis-WebSite.zip";
        public const string FILE_NAME_DBFILE_IP2COUNTRY = @"NetflowTrafficAnalysis\IP2Country.cfg";
        public const string DIRECTORY_NAME_UPOLLER_TEMPLATES = @"NetflowTrafficAnalysis\UPollerTemplates";
	}
}
