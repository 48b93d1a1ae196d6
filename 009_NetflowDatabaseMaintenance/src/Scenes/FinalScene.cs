/*
 * Last wizard scene, showing a fixed completion message in an InfoControl, and its Verify always
 * passes. Its type makes ContainerControl hide Next and Back and show a single Done button.
 */
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance.Scenes
{
    class FinalScene : IMaintenanceScene
    {
        private readonly InfoControl _body;

        public FinalScene()
        {
            _body = new InfoControl();
            _body.SetInfoText("The NetFlow Database Maintenance Wizard has successfully completed the selected maintenance actions for your NetFlow database.");
        }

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
            get { return MaintenanceSceneType.MaintenanceFinalScene; }
        }

        public string SceneTitle
        {
            get { return "NetFlow Database Maintenance Completed"; }
        }

        public string HintText
        {
            get { return "Click Finish to Exit"; }
        }

        /// <summary>
        /// Ignores the text, so anything sent here leaves the fixed completion message unchanged.
        /// </summary>
        public void AddInfo(string information)
        {
        }
    }
}
