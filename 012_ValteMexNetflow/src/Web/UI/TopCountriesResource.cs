/*
 * Base for "top countries" resources, feeding TopXXResourceBase with country report calls that
 * pass ItemCount, the area-chart flag and the Tx and Rx flags. The interval-based calls also pass
 * a country resource type derived from the runtime class name. GetData and BeginGetData do not
 * pass a type.
 */
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;


namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopCountriesResource : TopXXResourceBase
    {
        protected override sealed ReportingDS GetData()
        {
            return NetObject.GetCountriesReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx);
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetCountriesReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            CountriesDAL.CountryResourceType countryResType = GetCountryResourceType();
            return NetObject.BeginGetCountriesReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx, interval, countryResType);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            CountriesDAL.CountryResourceType countryResType = GetCountryResourceType();
            return NetObject.BeginGetCountriesReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx, interval, ids, countryResType);
        }

        /// <summary>
        /// Compares the full runtime type name with the ASP.NET-generated names
        /// "ASP.TopXXSourceCountries" and "ASP.TopXXDestCountries". If a control class is renamed,
        /// it silently falls back to TopXXCountries.
        /// </summary>
        private CountriesDAL.CountryResourceType GetCountryResourceType()
        {
            CountriesDAL.CountryResourceType countryResType = CountriesDAL.CountryResourceType.TopXXCountries;
            if (this.GetType().ToString() == "ASP.TopXXSourceCountries")
            {
                countryResType = CountriesDAL.CountryResourceType.TopXXSourceCountries;
            }
            if (this.GetType().ToString() == "ASP.TopXXDestCountries")
            {
                countryResType = CountriesDAL.CountryResourceType.TopXXDestCountries;
            }
            return countryResType;
        }

        protected override bool ContainsData()
        {
            // True when at least one CountryDetail row has TotalBytes above zero.
            return (DataSource.CountryDetail.Select(DataSource.CountryDetail.TotalBytesColumn.ColumnName + " > 0").Length > 0);
        }

        /// <summary>
        /// Both direction flags default to true and are overridden by subclasses to restrict
        /// traffic direction.
        /// </summary>
        protected virtual bool Tx
        {
            get
            {
                return true;
            }
        }

        protected virtual bool Rx
        {
            get
            {
                return true;
            }
        }
    }
}
