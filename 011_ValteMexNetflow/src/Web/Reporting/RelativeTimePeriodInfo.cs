/*
 * Holds the type, unit and count that make up a relative time period, all set once in the
 * constructor.
 */
using System;
using ValteMex.Netflow.Common.Utility;

namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>
    /// Immutable class with data describing a relative time period.
    /// </summary>
    public class RelativeTimePeriodInfo
    {
        public RelativeTimePeriodType Type { get; private set; }
        public RelativeTimePeriodUnit Unit { get; private set; }
        public int Value { get; private set; }

        /// <summary>
        /// Values are stored as given: for a Generic period Value 7 with Unit Days describes the
        /// last seven days.
        /// </summary>
        public RelativeTimePeriodInfo(RelativeTimePeriodType type, RelativeTimePeriodUnit unit, int value)
        {
            Type = type;
            Unit = unit;
            Value = value;
        }
    }
}
