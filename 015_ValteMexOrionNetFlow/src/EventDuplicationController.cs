/*
 * Throttles a repeated event. The first CanRaise after construction or Reset returns true and
 * opens a time window, and later calls return true only after the period has passed since the last
 * allowed call.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    sealed class EventDuplicationController
    {
        bool _enabled;
        DateTime _nearestTimeEventAllowed;
        readonly TimeSpan _period;

        public EventDuplicationController(TimeSpan period)
        {
            _enabled = false;
            _period = period;
        }

        /// <summary>
        /// Both branches that allow the event restart the window from DateTime.Now, which is local
        /// time. Calls made inside the window return false and leave it unchanged.
        /// </summary>
        public bool CanRaise()
        {
            if (!_enabled)
            {
                _nearestTimeEventAllowed = DateTime.Now.Add(_period);
                _enabled = true;
                return true;
            }
            else if (DateTime.Compare(DateTime.Now, _nearestTimeEventAllowed) >= 0)
            {
                _nearestTimeEventAllowed = DateTime.Now.Add(_period);
                return true;
            }

            return false;
        }

        public void Reset()
        {
            _enabled = false;
        }
    }
}
