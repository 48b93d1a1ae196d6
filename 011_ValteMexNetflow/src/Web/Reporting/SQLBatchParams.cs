/*
 * Holds the settable options a background report passes to its detail batch builder.
 */
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Web.Reporting
{
    /// <summary>What a report's detail batches are built from.</summary>
    public class SQLBatchParams
    {
        public IFilterCollection FilterCollection { get; set; }
        public int Count { get; set; }
        public bool IncludeAbsolute { get; set; }
        public bool Tx { get; set; }
        public bool Rx { get; set; }
        /// <summary>
        /// When true, the worker loads detail one interval at a time instead of in one batch.
        /// </summary>
        public bool TurnOnProgressiveCharting { get; set; }
    }
}
