using System.Collections.Generic;
using System.Windows.Forms;

namespace NetflowDatabaseMaintenance.Scenes
{
    /// <summary>
    /// Lets the user choose the maintenance actions and hands them to the progress scene as
    /// MaintenanceHelper operations.
    /// </summary>
    class MaintenanceOptionsScene : IMaintenanceScene, IOperationListProvider
    {
        private readonly MaintenanceOptionsControl _body = new MaintenanceOptionsControl();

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
            get { return MaintenanceSceneType.MaintenanceConfiguration; }
        }

        public string SceneTitle
        {
            get { return "Select Maintenance Actions"; }
        }

        public string HintText
        {
            get { return "Click Next to start the maintenance"; }
        }

        public void AddInfo(string information)
        {
        }

        /// <summary>
        /// Keys are MaintenanceHelper's operation methods, values their arguments, in run order.
        /// The service is always stopped first, so the list is never empty.
        /// </summary>
        public IDictionary<string, object[]> GetOperationsList()
        {
            IDictionary<string, object[]> operations = new Dictionary<string, object[]>();
            operations.Add("StopService", null);
            // No record budget (0) and no bailout (0 minutes): every expired flow is removed.
            if (_body.FlowsCleanUp)
                operations.Add("FlowsCleanUp", new object[] { 0, 0 });
            if (_body.ShrinkLevel != ShrinkLevel.Disabled)
                operations.Add("ShrinkDatabase", new object[] { _body.ShrinkLevel });
            if (_body.ReIndexLevel != ReIndexLevel.Disabled)
                operations.Add("IndexDefrag", new object[] { GetMaxFragmentation(_body.ReIndexLevel) });
            return operations;
        }

        /// <summary>
        /// The fragmentation percent above which an index is defragmented: Quick takes only heavily
        /// fragmented indexes, Full takes every fragmented one.
        /// </summary>
        private static float GetMaxFragmentation(ReIndexLevel level)
        {
            switch (level)
            {
                case ReIndexLevel.Quick:
                    return 30F;
                case ReIndexLevel.Intermediate:
                    return 10F;
                default:
                    return 0F;
            }
        }
    }
}
