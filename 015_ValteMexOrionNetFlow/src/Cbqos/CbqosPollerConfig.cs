/*
 * Holds a mutable static per-node poll interval that defaults to 300 seconds.
 */
using System;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    static class CbqosPollerConfig
    {
        public static TimeSpan NodePollInterval = TimeSpan.FromSeconds(300);
    }
}
