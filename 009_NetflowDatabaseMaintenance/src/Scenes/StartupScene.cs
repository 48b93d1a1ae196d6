/*
 * The wizard's first scene. Its body is an InfoControl that gets a fixed introduction in the
 * constructor; the connection details the controller sends through AddInfo are appended after it.
 * Verify always returns true, so nothing on this scene holds back Next.
 */
using System;
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance.Scenes
{
    /// <summary>
    /// First scene: what the wizard does, followed by the detected connection settings that the
    /// controller sends through AddInfo.
    /// </summary>
    class StartupScene : IMaintenanceScene
    {
        private readonly InfoControl _body;

        public StartupScene()
        {
            _body = new InfoControl();
            // Environment.NewLine puts the closing hint on its own line under the introduction.
            _body.SetInfoText("This wizard removes expired flows from your NetFlow database, compresses its files and re-indexes the NetFlow data tables. The NetFlow service is stopped while the maintenance runs." + Environment.NewLine + "Click Next to choose the maintenance actions.");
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
            get { return MaintenanceSceneType.MaintenanceStartupScene; }
        }

        public string SceneTitle
        {
            get { return "Welcome to the NetFlow Database Maintenance Wizard"; }
        }

        public string HintText
        {
            get { return "Click Next to continue"; }
        }

        public void AddInfo(string information)
        {
            // Each call appends to the text already shown, so details appear in the order they are
            // sent, after the introduction.
            _body.AppendInfo(information);
        }
    }
}
