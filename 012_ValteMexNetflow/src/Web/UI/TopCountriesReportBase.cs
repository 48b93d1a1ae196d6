/*
 * Top-countries report base: GetDetailTable hands TopCountries, CountryDetail and the period's
 * interval start to AdjustAreaChartData.
 */
using System.Data;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Netflow.Reporting;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopCountriesReportBase : TopXXReportBase
    {
        public DataTable GetDetailTable()
        {
            if (DataSource != null)
                return DataTransformationHelper.AdjustAreaChartData(DataSource.TopCountries, DataSource.CountryDetail, NetObject.Filters.PeriodFilter.GetIntervalStartTime(), IsProgressive());

            return null;
        }

        /// <summary>
        /// Grooms TopCountries in place, then returns the same table; both methods return null
        /// while DataSource is null.
        /// </summary>
        public ReportingDS.TopCountriesDataTable GetTopTable()
        {
            if (DataSource != null)
            {
                GroomTopTable(DataSource.TopCountries);
                return DataSource.TopCountries;
            }
            return null;
        }
    }
}
