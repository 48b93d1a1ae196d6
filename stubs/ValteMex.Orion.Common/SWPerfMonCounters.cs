// Stand-in for the platform's ValteMex.Orion.Common.SWPerfMonCounters (the maker's platform, not available):
// Windows performance counters are not here, so the defined counters are kept in memory under the category.
using System.Collections.Generic;
using System.Diagnostics;

namespace ValteMex.Orion.Common
{
    public static class SWPerfMonCounters
    {
        private static readonly Dictionary<string, long> counters = new Dictionary<string, long>();
        private static readonly Dictionary<string, PerformanceCounterType> types = new Dictionary<string, PerformanceCounterType>();
        private static string categoryName;

        public static void SetCategoryName(string name)
        {
            categoryName = name;
        }

        public static void DefineCounter(string name, PerformanceCounterType type)
        {
            lock (counters)
                types[name] = type;
        }

        /// <summary>Starts every defined counter at zero in the category.</summary>
        public static void CreateCounters()
        {
            lock (counters)
                foreach (string name in types.Keys)
                    if (!counters.ContainsKey(name))
                        counters[name] = 0;
        }

        public static void SetCounterValue(string name, long value)
        {
            lock (counters)
                counters[name] = value;
        }

        public static void IncrementCounter(string name, long value = 1)
        {
            lock (counters)
            {
                long current;
                counters.TryGetValue(name, out current);
                counters[name] = current + value;
            }
        }

        public static void DecrementCounter(string name, long value = 1)
        {
            IncrementCounter(name, -value);
        }
    }
}
