/*
 * Parses a key for a conversation between two autonomous systems into the two AS numbers and a
 * filter collection. The base class's filter field receives a web wrapper around that same
 * collection. AS names are looked up on every read of Name. The three chart queries of the older
 * generation throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Netflow.Web.Reporting.ReportingDAL;

namespace ValteMex.Netflow.Web
{
    /// <summary>
    /// Flow object for the conversation of two autonomous systems, keyed as "NASC:" followed by the two
    /// AS numbers and then filter text, such as "NASC:65001-65002;N:5". Its filters are the web
    /// reporting generation's, as NetflowAS's are.
    /// </summary>
    public class NetflowASConv : NetflowObject
    {
        private static readonly Log _log = new Log();
        private new readonly IFilterCollection _filters;
        private readonly int _asNumber1;
        private readonly int _asNumber2;

        public NetflowASConv(string netObjectId)
        {
            if (!netObjectId.StartsWith("NASC:"))
                throw new ArgumentException("Cannot construct a NetflowASConv from a key that does not begin with \"NASC:\".");
            NetObjectID = netObjectId;
            try
            {
                // For "NASC:65001-65002;N:5" the groups are 65001 and 65002. Without a match the
                // groups are empty and Convert.ToInt32 throws FormatException. A number above
                // int.MaxValue throws OverflowException. Both end in the catch below.
                Match match = Regex.Match(netObjectId, @"^NASC:(\d+)-(\d+)");
                _asNumber1 = Convert.ToInt32(match.Groups[1].Value);
                _asNumber2 = Convert.ToInt32(match.Groups[2].Value);
                // The filters are parsed from the key minus its first character, here
                // "ASC:65001-65002;N:5". That collection is then wrapped for the base class's
                // field, which this class's own field hides.
                _filters = FiltersHelper.CreateFilterCollection(netObjectId.Substring(1));
                base._filters = new WebFilters(_filters);
            }
            catch (Exception e)
            {
                _log.Error("Failure parsing NetflowASConv key: " + netObjectId, e);
                // Every parse failure reaches callers as an ArgumentException, with the original
                // exception as its inner exception.
                throw new ArgumentException("Failure parsing NetObject key.", e);
            }
        }

        public new IFilterCollection Filters
        {
            get { return _filters; }
        }

        public int ASNumber1 { get { return _asNumber1; } }
        public int ASNumber2 { get { return _asNumber2; } }

        public override string Name
        {
            get { return string.Format("Between {0} and {1}", AutonomousSystemDAL.GetAsName(_asNumber1), AutonomousSystemDAL.GetAsName(_asNumber2)); }
        }

        public override string IconPath
        {
            get { return NetflowAS.GetIconPath(0); }
        }

        public override bool IsDirectional
        {
            get { return true; }
        }

        public override string UnfilteredNetObjectID
        {
            // Keeps the two AS numbers and only the flow source filter, dropping every other
            // filter. A doubled separator coming from the FilterID is collapsed to one.
            get { return string.Format("NASC:{0}-{1};{2}", _asNumber1, _asNumber2, ((INetflowFilter)_filters.NetflowSource).FilterID).Replace(";;", ";"); }
        }

        protected override string GetTotalBytesChartSQL() { throw new NotSupportedException("AS conversations are charted by the web reporting generation."); }
        protected override string GetTotalPacketsChartSQL() { throw new NotSupportedException("AS conversations are charted by the web reporting generation."); }
        protected override string GetUniqueVisitorsChartSQL() { throw new NotSupportedException("AS conversations are charted by the web reporting generation."); }
    }
}
