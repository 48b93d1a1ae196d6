/*
 * Checks that ShrinkDatabaseFile returns early for a null or whitespace file name and otherwise
 * reaches the server, which fails here with SqlException.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Netflow.DataBaseMaintenance;
using Xunit;

namespace NetFlow.Tests
{
    public class Part014Tests
    {
        /// <summary>
        /// Points at loopback port 1 with a one-second timeout, so any connection attempt fails
        /// quickly.
        /// </summary>
        private const string NoServer = "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false";

        [Fact]
        public void ShrinkDatabaseFileSkipsBlankNamesAndSendsOthersToTheServer()
        {
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", NoServer);
            // Blank names return before any query; a real name reaches the (missing) server.
            NetflowDataBaseMaintenance.ShrinkDatabaseFile(null);
            NetflowDataBaseMaintenance.ShrinkDatabaseFile("  ");
            Assert.Throws<SqlException>(() => NetflowDataBaseMaintenance.ShrinkDatabaseFile("NetFlow_Data"));
        }
    }
}
