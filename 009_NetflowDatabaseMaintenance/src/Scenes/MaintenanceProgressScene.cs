using System.Windows.Forms;

namespace NetflowDatabaseMaintenance.Scenes
{
    /// <summary>
    /// Shows the maintenance run: the controller starts MaintenanceHelper when this scene is
    /// reached, and the helper reports through this scene to its MaintenanceProgressControl.
    /// </summary>
    class MaintenanceProgressScene : IMaintenanceScene, IOutputProgressInterface
    {
        private readonly MaintenanceProgressControl _body = new MaintenanceProgressControl();

        public bool Verify()
        {
            return true;
        }

        public UserControl SceneBodyControl
        {
            get { return _body; }
        }

        public MaintenanceSceneType Type
        {
            get { return MaintenanceSceneType.MaintenanceProgress; }
        }

        public string SceneTitle
        {
            get { return "Performing NetFlow Database Maintenance"; }
        }

        public string HintText
        {
            get { return "Click Next when the maintenance has finished"; }
        }

        /// <summary>
        /// The output comes from the run only.
        /// </summary>
        public void AddInfo(string information)
        {
        }

        public void InitializeProgress(string text)
        {
            _body.InitializeProgress(text);
        }

        public void UpdateProgress(int progress, string text)
        {
            _body.UpdateProgressInfo(progress, text);
        }

        public void AppendProgress(string text)
        {
            _body.AppendProgressInfo(text);
        }
    }
}
