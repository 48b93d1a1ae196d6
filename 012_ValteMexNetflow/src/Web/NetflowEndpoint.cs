/*
 * Parses a key that starts with "NE:" into an IPSort address, looks up a hostname for it and
 * builds a filter collection keyed "E:" plus the IPSort and the rest of the key. The address may
 * arrive dotted or already numeric; a dotted address is converted with Utils.IPSortFromIP. Name
 * prefers the looked-up hostname and falls back to the dotted address. The chart SQL compares
 * DestIPSort and SourceIPSort with the number, unquoted.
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
    /// Flow object for one endpoint, keyed as "NE:" followed by the address as IPSort (or dotted) and
    /// then filter text, such as "NE:167772161;I:5".
    /// </summary>
    public class NetflowEndpoint : NetflowObject
    {
        private static readonly Log _log = new Log();
        private readonly string _ipSort;
        private readonly string _hostname;

        public NetflowEndpoint(string netObjectId)
        {
            if (!netObjectId.StartsWith("NE:"))
                throw new ArgumentException("Cannot construct a NetflowEndpoint from a key that does not begin with \"NE:\".");
            NetObjectID = netObjectId;
            try
            {
                string address = Regex.Match(netObjectId, @"^NE:((\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3})|(\d+))").Value.Substring(3);
                _ipSort = address.Contains(".") ? Utils.IPSortFromIP(address) : address;
                // The hostname is looked up once, here; Name reads the stored value afterwards.
                _hostname = LookupFunctionsDAL.LookupHostname(_ipSort);
                _filters = new FilterCollection("E:" + _ipSort + netObjectId.Substring(3 + address.Length));
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Failed to construct a NetflowEndpoint with key \"{0}\": \"{1}\".", netObjectId, ex.Message), ex);
                throw;
            }
        }

        public string IPSort { get { return _ipSort; } }

        public string IPAddress { get { return Utils.IPFromIPSort(_ipSort); } }

        public override string Name
        {
            // A null or empty lookup result shows the dotted address instead.
            get { return string.IsNullOrEmpty(_hostname) ? IPAddress : _hostname; }
        }

        public override string IconPath
        {
            get { return IconPathHelper.VerifyIconPath("/NetPerfMon/images/Endpoints/{0}", "default"); }
        }

        public override string UnfilteredNetObjectID
        {
            get { return string.Format("NE:{0};{1}", _ipSort, ((INetflowFilter)_filters.NetflowSource).FilterID); }
        }

        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            return NetObjectFactory.Create(PreviewDAL.GetPreviewEndpoint(viewLim));
        }

        protected override string GetTotalBytesChartSQL()
        {
            // The IPSort is appended without quotes; it is either the digits the regex matched or
            // the result of IPSortFromIP.
            return NetflowChartSQL.Traffic(_filters, "Bytes", "DestIPSort=" + _ipSort, "SourceIPSort=" + _ipSort);
        }

        protected override string GetTotalPacketsChartSQL()
        {
            return NetflowChartSQL.Traffic(_filters, "Packets", "DestIPSort=" + _ipSort, "SourceIPSort=" + _ipSort);
        }

        protected override string GetUniqueVisitorsChartSQL()
        {
            return NetflowChartSQL.Visitors(_filters, "DestIPSort=" + _ipSort);
        }
    }
}
