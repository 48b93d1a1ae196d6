using System;

namespace ValteMex.Netflow.Reporting.DAL
{
    /// <summary>
    /// The oldest time each summary level still holds (1: 15-minute, 2: hourly, 3: daily data), for a
    /// given now; older data has been collapsed into the next level.
    /// </summary>
    public interface ISummaryTimeoutsDAL
    {
        DateTime NetflowSummary1LowerTimeBound(DateTime now);
        DateTime NetflowSummary2LowerTimeBound(DateTime now);
        DateTime NetflowSummary3LowerTimeBound(DateTime now);
    }
}
