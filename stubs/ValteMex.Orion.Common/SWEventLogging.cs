// Stand-in for the platform's ValteMex.Orion.Common.SWEventLogging (the maker's platform, not available): the
// Windows event log is not here, so each entry goes to standard error under the event source's name.
using System;
using System.Diagnostics;

namespace ValteMex.Orion.Common
{
    public static class SWEventLogging
    {
        public enum EventID
        {
            None = 0,
            Evaluation = 1,
            ExpiredTrial = 2,
            LicenseFailure = 3,
        }

        public static string EventSource { get; set; }

        public static void WriteEntry(string message, EventLogEntryType type)
        {
            WriteEntry(message, type, EventID.None);
        }

        public static void WriteEntry(string message, EventLogEntryType type, EventID eventID)
        {
            Console.Error.WriteLine("Event log [{0}] {1} {2}: {3}", EventSource, type, eventID, message);
        }
    }
}
