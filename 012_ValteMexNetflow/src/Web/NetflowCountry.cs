/*
 * Parses a country key into its code, the looked-up country name and a filter collection. Chart
 * queries are built through NetflowChartSQL, which matches received traffic on the destination's
 * country and transmitted traffic on the source's.
 */
using System;
using System.Text.RegularExpressions;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.DAL;
using ValteMex.Orion.Web;

namespace ValteMex.Netflow.Web
{
    /// <summary>
    /// Flow object for one country, keyed as "NL1:" followed by the two-letter country code ("--" for
    /// unknown) and then filter text, such as "NL1:US;I:5".
    /// </summary>
    public class NetflowCountry : NetflowObject
    {
        private static readonly Log _log = new Log();
        private readonly string _countryCode;
        private readonly string _country;

        public NetflowCountry(string netObjectId)
        {
            if (!netObjectId.StartsWith("NL1:"))
                throw new ArgumentException("Cannot construct a NetflowCountry from a key that does not begin with \"NL1:\".");
            NetObjectID = netObjectId;
            try
            {
                // For "NL1:US;I:5" the match is "NL1:US" and Substring(4) gives "US". Only two
                // characters from A to Z or '-' match, so a lowercase code finds no match. The
                // empty value then makes Substring throw ArgumentOutOfRangeException, which is
                // logged and rethrown below.
                _countryCode = Regex.Match(netObjectId, @"^NL1:[A-Z\-]{2}").Value.Substring(4);
                _country = LookupFunctionsDAL.LookupCountryName(_countryCode);
                // Parses the filter text from the key minus its leading "N".
                _filters = new FilterCollection(netObjectId.Substring(1));
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Failed to construct a NetflowCountry with key \"{0}\": \"{1}\".", netObjectId, ex.Message), ex);
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }

        public string CountryCode { get { return _countryCode; } }

        public override string Name
        {
            get { return _country; }
        }

        public override string IconPath
        {
            get { return IconPathHelper.VerifyIconPath("/NetPerfMon/images/Flags/{0}", _countryCode); }
        }

        public override string UnfilteredNetObjectID
        {
            get { return string.Format("NL1:{0};{1}", _countryCode, ((INetflowFilter)_filters.NetflowSource).FilterID); }
        }

        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            return NetObjectFactory.Create(PreviewDAL.GetPreviewCountry(viewLim));
        }

        protected override string GetTotalBytesChartSQL()
        {
            // The code is written into the SQL text as a quoted literal. It contains only the
            // characters the constructor's pattern admits.
            return NetflowChartSQL.Traffic(_filters, "Bytes", string.Format("DestCorrelation.CountryCode='{0}'", _countryCode), string.Format("SourceCorrelation.CountryCode='{0}'", _countryCode));
        }

        protected override string GetTotalPacketsChartSQL()
        {
            return NetflowChartSQL.Traffic(_filters, "Packets", string.Format("DestCorrelation.CountryCode='{0}'", _countryCode), string.Format("SourceCorrelation.CountryCode='{0}'", _countryCode));
        }

        protected override string GetUniqueVisitorsChartSQL()
        {
            return NetflowChartSQL.Visitors(_filters, string.Format("DestCorrelation.CountryCode='{0}'", _countryCode));
        }
    }
}
