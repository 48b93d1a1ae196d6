using System;
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A collapse of the flows of one summary level into the next: it runs on the compression
    /// engine only, for flows older than AgeToTrigger, and can be switched off.
    /// </summary>
    internal abstract class Collapse
    {
        protected static readonly Log _log = new Log();

        protected readonly NetFlowSummaryDAL _summaryDAL;
        protected readonly Dictionary<string, object> _settings;

        protected Collapse(NetFlowSummaryDAL summaryDAL, Dictionary<string, object> settings)
        {
            _summaryDAL = summaryDAL;
            _settings = settings;
            Enabled = true;
        }

        public bool Enabled { get; set; }

        /// <summary>The summary level the flows are collapsed into.</summary>
        public abstract int Level { get; }

        /// <summary>How old flows must be before they are collapsed.</summary>
        protected abstract TimeSpan AgeToTrigger { get; }

        protected bool IsCollapseEngine()
        {
            return FlowEnginesDAL.IsHostTheCompressionEngine(AppContext.HostName);
        }

        public abstract int CollapseFlows();
    }
}
