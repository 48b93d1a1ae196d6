/*
 * Hands out one lock object per integer ID and creates it on first request, so callers that lock
 * the same ID share the same object.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
	[Obsolete]
	static class NetFlowDetailLocks
    {
        private static Dictionary<int, object> lockObjs = new Dictionary<int, object>();

        public static object GetLockObj(int id)
        {
            object o;
            // The dictionary lock makes the check and the add atomic, so two threads cannot create
            // different objects for one ID.
            lock (lockObjs)
            {
                if (!lockObjs.ContainsKey(id)) lockObjs.Add(id, new object());
                o = lockObjs[id];
            }

            return o;
        }
    }
}
