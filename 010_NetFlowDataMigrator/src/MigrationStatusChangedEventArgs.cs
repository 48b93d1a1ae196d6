/*
 * Immutable pair of a completion percentage and a status line, passed from the migration engine to
 * its status listeners.
 */
using System;

namespace NetFlowDataMigrator
{
    class MigrationStatusChangedEventArgs : EventArgs
    {
        int percentCompleted;
        string status;

        public int PercentCompleted
        {
            get { return percentCompleted; }
        }

        public string Status
        {
            get { return status; }
        }

        public MigrationStatusChangedEventArgs(int percentCompleted, string status)
        {
            this.percentCompleted = percentCompleted;
            this.status = status;
        }
    }
}
