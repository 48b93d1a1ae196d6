/*
 * Reports demo mode by reading OrionConfiguration.IsDemoServer on each access.
 */
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Web.Utility
{
    public class RunModeInfo : IRunModeInfo
    {
        public bool IsDemo
        {
            get { return OrionConfiguration.IsDemoServer; }
        }
    }
}
