using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.NetFlow;

namespace ValteMex.Netflow.Web.Utility
{
    /// <summary>
    /// Helpers of the application pages.
    /// </summary>
    public static class NetFlowCommon
    {
        /// <summary>
        /// The distinct ports in ascending order, runs of consecutive ports as ranges: 80, 81, 82 and 443
        /// give "80-82, 443".
        /// </summary>
        public static string GetPortRangesString(List<ApplicationPort> ports)
        {
            var ranges = new List<string>();
            int[] sorted = ports.Select(p => p.Port).Distinct().OrderBy(p => p).ToArray();
            for (int i = 0; i < sorted.Length; i++)
            {
                int start = sorted[i];
                while (i + 1 < sorted.Length && sorted[i + 1] == sorted[i] + 1)
                    i++;
                ranges.Add(start == sorted[i] ? start.ToString() : string.Format("{0}-{1}", start, sorted[i]));
            }
            return string.Join(", ", ranges);
        }
    }
}
