/*
 * Defines a migration that starts from an untyped argument and reports its end through
 * MigrationCompleted.
 */
using System;

namespace ValteMex.Orion.NetFlow.Migration
{
    internal interface IMigrationDatabaseHelper
    {
        void StartMigration(object obj);
        event EventHandler<EventArgs> MigrationCompleted;
    }
}
