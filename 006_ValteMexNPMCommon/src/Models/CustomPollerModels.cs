namespace ValteMex.NPM.Common.Models
{
    /// <summary>
    /// No explicit values, so None is 0 and inserting a member shifts the later numbers.
    /// </summary>
    public enum CustomPollerLabelType
    {
        /// <summary>
        /// Poller without label
        /// </summary>
        None,
        /// <summary>
        /// Poller with label on interface
        /// </summary>
        Interface,
        /// <summary>
        /// Poller with label on table with same value of instance as OID
        /// </summary>
        SameTable,
        /// <summary>
        /// Poller with label on table with a different value of instance as OID
        /// </summary>
        Generic
    }

    /// <summary>
    /// Counter is 0 by default; appending keeps the existing numbers stable.
    /// </summary>
    public enum CustomPollerType
    {
        Counter,
        Rate,
        RawValue,
        Calculation,
        Gauge
    }
}
