using System;

namespace ValteMex.NPM.Common.Models
{
    /// <summary>
    ///  Enum denoting the operational status of an object
    /// </summary>
    public enum ObjectStatus
    {
        /// <summary>
        /// Values are explicit and may be stored, so keep the existing numbers.
        /// </summary>
        UNKNOWN = 0,
        UP = 1,
        DOWN = 2,
        WARNING = 3,
        SHUTDOWN = 4,
        TESTING = 5,
        DORMANT = 6,
        NOTPRESENT = 7,
        LOWERLAYERDOWN = 8,

        /// <summary>
        /// UNMANAGED comes after a blank line and keeps its explicit 9, apart from the operational
        /// states before it.
        /// </summary>
        UNMANAGED = 9
    };
}
