using System;
using System.Data.SqlClient;
using NetflowCOMInterop;
using Xunit;

namespace NetFlow.Tests
{
    public class Part003Tests
    {
        [Fact]
        public void NetObjectKeyIsParsedThenNamedFromTheDatabase()
        {
            // The page's part: create the object and set NetObjectID. No SQL Server here: a good key
            // is parsed and reaches the name lookup; a bad one fails before it.
            Environment.SetEnvironmentVariable("ORION_CONNECTION_STRING", "Data Source=127.0.0.1,1;Connect Timeout=1;Initial Catalog=NetFlow;Integrated Security=false;User ID=x;Password=x;Enlist=false");
            var application = new NetflowApplication();
            Assert.Throws<SqlException>(() => application.NetObjectID = "NA:80;N:12");
            Assert.Equal("NA:80;N:12", application.NetObjectID);
            Assert.Throws<ArgumentOutOfRangeException>(() => new NetflowApplication().NetObjectID = "NA:http;N:12");
            Assert.Throws<ArgumentException>(() => new NetflowApplication().NetObjectID = "NP:6;N:12");
            // The key's filters parse before any query: a second flow source is refused.
            Assert.Throws<ArgumentException>(() => new NetflowDomain().NetObjectID = "ND:example.com;N:1;N:2");
        }

        // An application whose key has set its filters (the key's name lookup needs the database).
        private class KeyedApplication : NetflowApplication
        {
            public KeyedApplication(string filterId) { _filters = new ValteMex.Netflow.Reporting.FilterCollection(filterId, false); }
        }

        [Fact]
        public void LimitationLeavesNothingOfASourceAndPeriodKey()
        {
            var application = new KeyedApplication("N:12;T:Today");
            Assert.Equal("T:Today", application.Limitation(true, false));
            Assert.Equal("", application.Limitation(true, true));
        }

        [Fact]
        public void MacrosSplitAndFormatValues()
        {
            string name, method;
            MacroParser.SplitToNameAndMethod("TotalTrafficRxBytes as Bytes", out name, out method);
            Assert.Equal(new[] { "TotalTrafficRxBytes", "Bytes" }, new[] { name, method });
            MacroParser.SplitToNameAndMethod("Total Bytes", out name, out method);
            Assert.Equal(new[] { "Total Bytes", "Total Bytes" }, new[] { name, method });

            Assert.Equal("1.23 MB", MacroParser.ParseMacro("Bytes", 1234567L));
            Assert.Equal("999 packets", MacroParser.ParseMacro("TotalPackets", 999));
            Assert.Equal("2.5 T packets", MacroParser.ParseMacro("Packets", 2.5e12));
            Assert.Equal("1234567", MacroParser.ParseMacro("Bytes", 1234567L, false));
            Assert.Equal("Today to Tomorrow", MacroParser.ParseMacro("Period", "Today~Tomorrow"));
            Assert.Equal("10.0.0.1", MacroParser.ParseMacro("IPSort", "167772161"));
            // Off an ASP request the image path cannot be mapped, so the default flag is shown.
            Assert.Equal("<img border=\"0\" src=\"/NetPerfMon/images/Flags/default.gif\" >", MacroParser.ParseMacro("CountryCode", "us"));
        }
    }
}
