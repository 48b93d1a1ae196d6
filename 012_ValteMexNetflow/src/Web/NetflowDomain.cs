/*
 * Parses a key that starts with "ND:" into a domain name and a filter collection, then uses that
 * domain in the chart SQL that the base class asks for. The constructor first checks the prefix.
 * It then takes the domain from the dotted labels right after the prefix, made of word characters
 * and hyphens, and passes the rest of the key, minus its first letter, to FilterCollection. Any
 * failure during construction is logged together with the key and then rethrown.
 * UnfilteredNetObjectID rebuilds a key from the domain and the source filter alone.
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
    /// Flow object for one domain, keyed as "ND:" followed by the domain name and then filter text,
    /// such as "ND:example.com;I:5".
    /// </summary>
    public class NetflowDomain : NetflowObject
    {
        private static readonly Log _log = new Log();
        private readonly string _domain;

        public NetflowDomain(string netObjectId)
        {
            if (!netObjectId.StartsWith("ND:"))
                throw new ArgumentException("Cannot construct a NetflowDomain from a key that does not begin with \"ND:\".");
            NetObjectID = netObjectId;
            try
            {
                // For "ND:example.com;I:5" the match stops at ';' because that character is not in
                // [\w-], so this gives "ND:example.com" and Substring(3) gives "example.com". When
                // nothing matches, Value is empty and Substring(3) throws; the catch below handles
                // that.
                _domain = Regex.Match(netObjectId, @"^ND:[\w-]+(\.[\w-]+)*").Value.Substring(3);
                // Dropping only the 'N' hands FilterCollection "D:example.com;I:5", the whole key
                // without the prefix's first letter.
                _filters = new FilterCollection(netObjectId.Substring(1));
            }
            catch (Exception ex)
            {
                _log.Error(string.Format("Failed to construct a NetflowDomain with key \"{0}\": \"{1}\".", netObjectId, ex.Message), ex);
                // A bare throw keeps the original stack trace after the log entry is written.
                throw;
            }
        }

        public string Domain { get { return _domain; } }

        public override string Name
        {
            get { return _domain; }
        }

        public override string IconPath
        {
            get { return IconPathHelper.VerifyIconPath("/NetPerfMon/images/Domains/{0}", "default"); }
        }

        public override string UnfilteredNetObjectID
        {
            // Only the FilterID of the source filter is kept, so any further filters in
            // NetObjectID are left out of this key. The cast throws if NetflowSource is not an
            // INetflowFilter.
            get { return string.Format("ND:{0};{1}", _domain, ((INetflowFilter)_filters.NetflowSource).FilterID); }
        }

        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            return NetObjectFactory.Create(PreviewDAL.GetPreviewDomain(viewLim));
        }

        protected override string GetTotalBytesChartSQL()
        {
            // The domain goes into the SQL text inside single quotes, with the destination
            // condition first and the source condition second. The regex above limits it to word
            // characters, hyphens and dots.
            return NetflowChartSQL.Traffic(_filters, "Bytes", string.Format("DestCorrelation.Domain='{0}'", _domain), string.Format("SourceCorrelation.Domain='{0}'", _domain));
        }

        protected override string GetTotalPacketsChartSQL()
        {
            return NetflowChartSQL.Traffic(_filters, "Packets", string.Format("DestCorrelation.Domain='{0}'", _domain), string.Format("SourceCorrelation.Domain='{0}'", _domain));
        }

        protected override string GetUniqueVisitorsChartSQL()
        {
            // Visitors are counted from the destination side only.
            return NetflowChartSQL.Visitors(_filters, string.Format("DestCorrelation.Domain='{0}'", _domain));
        }
    }
}
