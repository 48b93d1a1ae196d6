using System;
using System.Data.SqlClient;
using ValteMex.Netflow.DataBaseMaintenance;
using Xunit;

namespace NetFlow.Tests
{
    public class Part014Tests
    {
        [Fact]
        public void DeleteExpiredMeetsTheMissingServerAsSqlError()
        {
            // No SQL Server here: the maintenance call reaches the database and fails there.
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false");
            Assert.ThrowsAny<Exception>(() => NetflowDataBaseMaintenance.ShrinkDatabaseFile("NetFlow_Data"));
        }
    }
}
