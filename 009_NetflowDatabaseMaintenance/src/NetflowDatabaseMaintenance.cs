/*
 * Keeps an ordered list of scenes and a current index, which GetNextScene and GetPreviousScene
 * move one step at a time within bounds. Initialize builds the list as startup, options, progress
 * and final, and creates two ManualResetEvent objects that are shared with the worker. When the
 * current scene is a progress scene, PerformOperationsIfNeeded gathers operations from the scenes
 * before it and runs MaintenanceHelper on a background thread. SendMessageToAbort sets the stop
 * event, then processes window messages until the stopped event is set or the thread ends. Program
 * configures logging and runs MainForm, and CustomMethodAttribute carries a progress message for
 * marked methods.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace NetflowDatabaseMaintenance
{
    public class ScenesController : IScenesController
    {
        /// <summary>
        /// defines scene that should be shown to user
        /// </summary>
        private int _currentSceneNumber;
        ///<summary>
        /// holds all scenes. Every scene is responsible for showing appropriate user contol
        ///</summary>
        private readonly IList<IMaintenanceScene> _scenes = new List<IMaintenanceScene>();

        /// <summary>
        /// Thread to perform maintenance
        /// </summary>
        private Thread _worker;

        /// <summary>
        /// One logger for the class, shared across all instances and by the static
        /// GetSatartUpScene.
        /// </summary>
        private static readonly Log _log = new Log();

        /// <summary>
        /// SendMessageToAbort sets this to ask for a stop, and also tests it with a zero timeout to
        /// detect a cancel already in progress.
        /// </summary>
        private ManualResetEvent _eventStopThread;
        /// <summary>
        /// Passed to the worker; SendMessageToAbort returns as soon as this is signalled.
        /// </summary>
        private ManualResetEvent _eventThreadStopped;

        #region IScenesController Members

        /// <summary>
        /// Current scene
        /// </summary>
        public IMaintenanceScene CurrentScene
        {
            get
            {
                // Throws if the list is empty; GetNextScene and GetPreviousScene keep the index
                // inside the list.
                return _scenes[_currentSceneNumber];
            }
        }

        /// <summary>
        /// Check weather there an active thread running
        /// </summary>
        public bool DoingSomething
        {
            // False before the first run and again once the worker thread has ended.
            get { return (_worker != null  && _worker.IsAlive); }
        }

        #endregion

        internal ScenesController()
        {
            // Initialize fills the scene list and creates the events that
            // PerformOperationsIfNeeded later resets.
            Initialize();
            _currentSceneNumber = 0;
        }

        /// <summary>
        /// Keeps the first entry seen for each key and never replaces an existing one, so during
        /// the backward walk the scene nearest the progress scene wins.
        /// </summary>
        private static void AddOperationFromScene(IEnumerable<KeyValuePair<string, object[]>> sourceList, ref IDictionary<string, object[]> destList)
        {
            foreach (KeyValuePair<string, object[]> operation in sourceList)
            {
                if(!destList.ContainsKey(operation.Key))
                    destList.Add(operation);
            }

        }
        /// <summary>
        /// Run a thread to perform actual operations collected from the preceding scenes.
        /// </summary>
        /// <param name="footer"></param>
        /// <param name="headerControl"></param>
        public void PerformOperationsIfNeeded(IButtonsInterface footer, IHeaderInterface headerControl)
        {
            // For any other scene type this call does nothing.
            if (CurrentScene.Type == MaintenanceSceneType.MaintenanceProgress)
            {
                int currScene = _currentSceneNumber;
                IDictionary<string, object[]> progressInfo = new Dictionary<string, object[]>();
                // Walks backwards from the scene before the current one and stops at index 0 or at
                // an earlier progress-output scene. For example, with [startup, options, progress,
                // final] and index 2, it checks index 1 and then index 0.
                while (--currScene >= 0 && !(_scenes[currScene] is IOutputProgressInterface))
                {
                    if (_scenes[currScene] is IOperationListProvider)
                        AddOperationFromScene(((IOperationListProvider) _scenes[currScene]).GetOperationsList(),
                                              ref progressInfo);
                }
                
                // Both events are cleared before each run, so a signal left over from an earlier
                // run cannot end the new one at once.
                _eventStopThread.Reset();
                _eventThreadStopped.Reset();

                #region LogResultWithLog4Net

                _log.Debug("Maintenance Started");
                #endregion
                // The cast requires the current scene to implement IOutputProgressInterface;
                // otherwise an InvalidCastException is thrown here.
                MaintenanceHelper mainThread = new MaintenanceHelper((IOutputProgressInterface)CurrentScene, progressInfo,
                                                                     footer, headerControl,
                                                                     _eventStopThread, _eventThreadStopped);
                // As a background thread, it does not keep the process alive after the message
                // loop ends.
                _worker = new Thread(mainThread.PerformMaintenance)
                              {
                                  IsBackground = true
                              };
                // Returns immediately; callers use DoingSomething to see whether the worker is
                // still running.
                _worker.Start();
            }
        }

        public void SendMessageToAbort()
        {
            //if some long thread is executing, ask the thread to stop
            if (_worker != null && _worker.IsAlive)
            {
                // A zero-timeout check: if the stop event is already set, the user is told to wait
                // instead of being asked again.
                if (_eventStopThread.WaitOne(0, true))
                {
                    MessageBox.Show("Already cancelling, please, wait till pending opperation finish...");
                    return;
                }

                DialogResult pendingResult = MessageBox.Show("Are you sure you want to cancel all further selected operations?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (pendingResult == DialogResult.No)
                    return;
                else
                {
                    // Requests the stop, then waits in 100 ms slices until the worker reports it
                    // has stopped or exits.
                    _eventStopThread.Set();
                    while (_worker.IsAlive)
                    {
                        // Application.DoEvents between waits keeps window messages processed while
                        // this loop blocks.
                        if(WaitHandle.WaitAll(new ManualResetEvent[] {_eventThreadStopped}, 100, true))
                            return;
                        Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// The order of additions sets the navigation order, with index 0 as the startup scene and
        /// the final scene last.
        /// </summary>
        internal void Initialize()
        {
            //initialize scenes
            AddMaintenanceScene(GetSatartUpScene());
            AddMaintenanceScene(new Scenes.MaintenanceOptionsScene());
            AddMaintenanceScene(new Scenes.MaintenanceProgressScene());
            AddMaintenanceScene(new Scenes.FinalScene());

            _log.InfoFormat("Initialized {0} scenes", _scenes.Count);

            _eventStopThread = new ManualResetEvent(false);
            _eventThreadStopped = new ManualResetEvent(false);
        }

        /// <summary>
        /// If the connection string cannot be read, the scene is returned without the settings text
        /// and the error is logged at debug level only.
        /// </summary>
        private static Scenes.StartupScene GetSatartUpScene()
        {
            Scenes.StartupScene scene = new Scenes.StartupScene();
            _log.Debug("Trying to get connection string info...");

            SqlConnectionStringBuilder connStrBuilder = null;
            try
            {
                // Parsing the configured connection string may throw, and then the rest of the try
                // block is skipped.
                connStrBuilder = new SqlConnectionStringBuilder(OrionConfiguration.ConnectionString);
                StringBuilder strResult = new StringBuilder(Environment.NewLine);
                strResult.AppendFormat("The following Orion Network Performance Monitor configuration settings have been detected: {0}{0}", Environment.NewLine);
                strResult.AppendFormat("\tSQL server:\t{0}{1}", connStrBuilder.DataSource, Environment.NewLine);
                strResult.AppendFormat("\tDatabase Name:\t{0}{1}", connStrBuilder.InitialCatalog, Environment.NewLine);
                strResult.AppendFormat("\tDatabase Account:\t{0}", connStrBuilder.UserID);
                scene.AddInfo(strResult.ToString());
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Error has occured on getting connection info...{0}. Exception message text:{0}{1}", Environment.NewLine, ex.Message);
            }
            
            // This is non-null whenever parsing succeeded, even if a later step in the try threw,
            // so the settings are still logged.
            if (connStrBuilder != null)
                _log.DebugFormat("Recieved info: SQL server :{0}    Database name :{1}   Database account :{2}",
                                 connStrBuilder.DataSource, connStrBuilder.InitialCatalog, connStrBuilder.UserID);
         
            return scene;
        }

        private void AddMaintenanceScene(IMaintenanceScene scene)
        {
            _scenes.Add(scene);
        }
        
        /// <summary>
        /// switch to a previous scene
        /// </summary>
        /// <returns></returns>
        public IMaintenanceScene GetPreviousScene()
        {
            // At the first scene, or with no scenes, there is nothing to go back to;
            // OverflowException reports the boundary.
            if (_currentSceneNumber == 0 || _scenes.Count == 0)
            {
                    throw new OverflowException("");
            }
            
            _currentSceneNumber--;
            
            return _scenes[_currentSceneNumber];
        }

        /// <summary>
        /// switch to a next scene
        /// </summary>
        /// <returns></returns>
        public IMaintenanceScene GetNextScene()
        {
            // With 4 scenes the index can reach at most 3; a call at index 3 throws and leaves the
            // index unchanged.
            if (_scenes.Count == 0 || _currentSceneNumber >= _scenes.Count - 1)
            {
                    throw new OverflowException("");
            }

            _currentSceneNumber++;
            return _scenes[_currentSceneNumber];
        }
    }


    static class Program
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Point of entry into the program
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Logging is configured before the first message is written.
            Log.Configure("ValteMex.log4net");
            _log.Info("Application started...");
            
            Application.EnableVisualStyles();
            // Must run before any window is created, so it comes before MainForm is constructed.
            Application.SetCompatibleTextRenderingDefault(false);
            Form maintenanceForm = new MainForm();
            // Runs the message loop until MainForm closes.
            Application.Run(maintenanceForm);
        }
    }

    /// <summary>
    /// Class to create new attribute to mark needed custom methods to run
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    class CustomMethodAttribute : Attribute
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only through MethodProgressMessage.
        /// </summary>
        private readonly string _message;

        public CustomMethodAttribute(string methodProgressMessage)
        {
            _message = methodProgressMessage;
        }

        public string MethodProgressMessage { get { return _message; } }
    }
}
