/*
 * Top-domains report base: GetDetailTable hands TopDomains, DomainDetail and the period's interval
 * start to AdjustAreaChartData.
 */
using System.Data;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopDomainsReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData(DataSource.TopDomains, DataSource.DomainDetail, NetObject.Filters.PeriodFilter.GetIntervalStartTime(),IsProgressive());

            return null;
        }

        /// <summary>
        /// Grooms TopDomains in place and returns it; both methods return null when no DataSource
        /// has been set.
        /// </summary>
        public ReportingDS.TopDomainsDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                GroomTopTable(DataSource.TopDomains);
                return DataSource.TopDomains;
            }
            return null;
        }
    }
}
