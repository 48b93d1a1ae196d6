using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// This class implements the controller for multiple work occurrence. 
    /// It allows to work just one time for work during the given interval.
    /// </summary>
    internal sealed class WorkDuplicationController
    {
        #region WorkTypeContext

        /// <summary>
        /// Per-work-ID state. The initial NearestTimeWorkAllowed is never read, because the first
        /// CanWork call overwrites it.
        /// </summary>
        private class WorkTypeContext
        {
            public bool Enabled;
            public DateTime NearestTimeWorkAllowed;

            public WorkTypeContext()
            {
                Enabled = false;
                NearestTimeWorkAllowed = DateTime.Now;
            }
        }

        #endregion

        /// <summary>
        /// Entries are never removed. Reset only disables them.
        /// </summary>
        readonly SortedDictionary<int, WorkTypeContext> _contexts;
        readonly TimeSpan _period;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="period">Defines a period of time where the every work type can be done just one-time. Shouldn't be negative.</param>
        public WorkDuplicationController( TimeSpan period )
        {
            _contexts = new SortedDictionary<int, WorkTypeContext>();
            _period = period;
        }

        /// <summary>
        /// Returns true if the work type can be done.
        /// </summary>
        /// <param name="workId">Work type id.</param>
        public bool CanWork( int workId )
        {
            var currentTime = DateTime.Now;

            WorkTypeContext context;
            // Unknown IDs are created on first use, so the first call for any ID returns true.
            if (!_contexts.TryGetValue(workId, out context))
            {
                context = new WorkTypeContext();
                _contexts.Add(workId, context);
            }

            // The first call after creation or Reset is always allowed, and it opens the period.
            if (!context.Enabled)
            {
                // just one activation period
                context.NearestTimeWorkAllowed = currentTime.Add(_period);
                context.Enabled = true;

                return true;
            }

            // Reaching the deadline exactly counts as allowed. The next window starts from this
            // call, not from the old deadline. With a 10 s period, calls at 0, 5 and 12 s give
            // true, false, true, and the next allowed time is 22 s.
            if (DateTime.Compare(currentTime, context.NearestTimeWorkAllowed) >= 0)
            {
                // activation period from the last work
                context.NearestTimeWorkAllowed = currentTime.Add(_period);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Resets the given work type
        /// </summary>
        /// <param name="workId">Work type id.</param>
        public void Reset( int workId )
        {
            WorkTypeContext context;
            if (_contexts.TryGetValue(workId, out context))
                context.Enabled = false;
        }
    }
}
