/*
 * Writes service events through EventsDAL, choosing the object IDs, a one-letter type code and an
 * event type number from the OrionEventType passed in; the two-argument overload passes 0 as the
 * net object ID.
 */
using System;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    static class OrionEventTable
    {
        static int mNetFlowReceiverServiceEngineID = 0;

        internal static void WriteEvent(string EventMessage, OrionEventType eventType)
        {
            WriteEvent(EventMessage, eventType, 0);
        }

        internal static void WriteEvent(string EventMessage, OrionEventType eventType, int netObjectID)
        {
            // If the lookup itself returns 0, it is repeated on every later call.
            if (mNetFlowReceiverServiceEngineID == 0)
            {
                // engine ID should always be the same, so do the lookup once
                mNetFlowReceiverServiceEngineID = EnginesDAL.GetEngineId(AppContext.HostName);
            }

            switch (eventType)
            {
                case OrionEventType.MissingNetFlowNode:
                case OrionEventType.UnmanagedNetFlowInterface:
                    EventsDAL.InsertEvent(0, 0, "", 302, EventMessage);
                    break;
                case OrionEventType.MissingNetFlowInterface:
                    // The net object ID is passed as both object IDs here and in the interface
                    // cases below.
                    EventsDAL.InsertEvent(netObjectID, netObjectID, "N", (int)OrionEventType.MissingNetFlowInterface, EventMessage);
                    break;
                case OrionEventType.UnmonitoredNetFlowInterface:
                case OrionEventType.InvalidTemplate:
                    EventsDAL.InsertEvent(netObjectID, netObjectID, "I", 303, EventMessage);
                    break;
                case OrionEventType.NetFlowReceiverServiceStarted:
                case OrionEventType.NetFlowReceiverServiceStopped:
                case OrionEventType.NetFlowLicensing:
                case OrionEventType.PacketQueueWarning:
                case OrionEventType.Critical:
                    // These service-level events are tied to this host's engine ID and keep their
                    // own enum value as the event type.
                    EventsDAL.InsertEvent(mNetFlowReceiverServiceEngineID, 0, "N", (int)eventType, EventMessage);
                    break;
                default:
                    // Any event type not listed above throws instead of writing an event.
                    throw new ArgumentOutOfRangeException("eventType", "0 is not a valid EventType id");
            }
        }
    }
}
