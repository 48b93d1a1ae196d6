/*
 * Read-only carrier for one progress report. It holds the percentage DiagnosticsEngine computed,
 * from 0 up to below 100, and the description of the task about to run, both fixed at
 * construction.
 */
using System;

namespace ValteMex.Diagnostics
{
    class RunTasksStatusChangedEventArgs : EventArgs
    {
        #region Properties

        public int PercentCompleted
        {
            get { return percentCompleted; }
        }

        public string Status
        {
            get { return status; }
        }

        #endregion

        #region Members

        private int percentCompleted;

        private string status;

        #endregion

        #region Constructor

        public RunTasksStatusChangedEventArgs(int percentCompleted, string status)
        {
            this.percentCompleted = percentCompleted;
            this.status = status;
        }

        #endregion
    }
}
