using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Flow data is kept per interval: whole minutes since 1900-01-01, SQL Server's base date.
    /// </summary>
    internal static class Interval
    {
        private static readonly DateTime Origin = new DateTime(1900, 1, 1);

        public static int FromDateTime(DateTime time)
        {
            return FromTimeSpan(time - Origin);
        }

        public static int FromTimeSpan(TimeSpan span)
        {
            return (int)Math.Floor(span.TotalMinutes);
        }
    }
}
