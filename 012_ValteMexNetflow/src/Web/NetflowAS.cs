using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using static ValteMex.Netflow.Web.Resources;
using ValteMex.Netflow.Web.Reporting.ReportingDAL;
using ValteMex.Logging;
using ValteMex.Orion.Web;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Netflow.Web.DAL;

namespace ValteMex.Netflow.Web
{
    /// <summary>
    /// NetflowAS is a unique NetObject defined to load objects using a specific AS Number
    /// </summary>
    public class NetflowAS : NetflowObject
    {
        /// <summary>
        /// Format for Unfiltered net object ID, placeholders:
        /// 0 - AS ID;
        /// 1 - Filter ID
        /// </summary>
        private const string NetObjectIdFormat = "NS:{0};{1}";
        private readonly int _asNumber;
        private readonly string _asName;
        private static readonly Log _log = new Log();
        private new readonly IFilterCollection _filters;

        /// <summary>
        /// Initializes a new instance of the NetflowAS class
        /// </summary>
        /// <param name="netObjectId">Net Object ID in format - NS:[AS Number]</param>
        /// <exception cref="ArgumentException">The net object key is null, an empty string or if the source could not be found for the given source ID.</exception>
        public NetflowAS(string netObjectId)
        {
            // A null key throws NullReferenceException here, not ArgumentException.
            if (netObjectId.StartsWith("NS:"))
            {
                NetObjectID = netObjectId;
                try
                {
                    string pattern = @"^NS:\d+";
                    // Takes the leading digits after "NS:", e.g. "NS:65001;F1" gives 65001. A key
                    // with no digits yields an empty match, and Substring(3) then throws, which is
                    // turned into ArgumentException below.
                    _asNumber = Convert.ToInt32(new Regex(pattern).Match(netObjectId).Value.Substring(3));
                    _asName = AutonomousSystemDAL.GetAsName(_asNumber);
                    // Filters are built from the key minus its first character, e.g. "S:65001;F1"
                    // for "NS:65001;F1".
                    _filters = FiltersHelper.CreateFilterCollection(netObjectId.Substring(1));
                    base._filters = new WebFilters(_filters);
                }
                catch (Exception e)
                {
                    _log.Error("Failure parsing NetflowAS key: " + netObjectId, e);
                    // Every parse or lookup failure surfaces as ArgumentException with the
                    // original as inner exception, matching the documented contract.
                    throw new ArgumentException("Failure parsing NetObject key.", e);
                }
            }
            else
                throw new ArgumentException("Cannot construct a NetflowAS from a key that does not begin with \"NC:\".");
        }

        public override string UnfilteredNetObjectID
        {
            // When the filter ID is empty the format gives "NS:65001;;"-style doubles only if
            // further text follows; the Replace collapses any ";;" to a single separator, e.g. AS
            // 65001 with filter "F1" gives "NS:65001;F1".
            get { return string.Format(NetObjectIdFormat, _asNumber, ((INetflowFilter)Filters.NetflowSource).FilterID).Replace(";;", ";"); }
        }

        public new IFilterCollection Filters { get { return _filters; } }

        protected override string GetTotalBytesChartSQL() { throw new NotSupportedException("Autonomous systems are charted by the web reporting generation."); }
        protected override string GetTotalPacketsChartSQL() { throw new NotSupportedException("Autonomous systems are charted by the web reporting generation."); }
        protected override string GetUniqueVisitorsChartSQL() { throw new NotSupportedException("Autonomous systems are charted by the web reporting generation."); }

        /// <summary>
        /// Return the name of the AS
        /// </summary>
        public override string Name
        {
            get { return _asName; }
        }

        /// <summary>
        /// Return the name of the AS
        /// </summary>
        public string ASName
        {
            get { return _asName; }
        }

        /// <summary>
        /// Return the AS Number of the AS
        /// </summary>
        public int ASNumber
        {
            get { return _asNumber; }
        }

        /// <summary>
        /// Each of these properties queries the DAL on every read; the values are not cached in the
        /// object.
        /// </summary>
        public string ASRegistrationDate
        {
            get { return AutonomousSystemDAL.GetAsRegistrationDate(_asNumber); }
        }

        public string ASOrganization
        {
            get { return AutonomousSystemDAL.GetAsOrganization(_asNumber); }
        }

        public string ASLastUpdated
        {
            get { return AutonomousSystemDAL.GetAsLastUpdated(_asNumber); }
        }

        /// <summary>
        /// Returns a specific path for the default icons.
        /// </summary>
        /// <returns> Shortcut path to the default AS Icon. </returns>
        public static string GetIconPath(int img)
        {
            // The img argument is ignored; every AS uses the same icon.
            return "/Orion/TrafficAnalysis/images/AS/default.gif";
        }

        /// <summary>
        /// Always empty, so AS objects are not listed for selection.
        /// </summary>
        public static IEnumerable<NetObject> GetAllObjects()
        {
            return new List<NetObject>();
        }

        public static NetObject GetPreviewObject(Limitation viewLim)
        {
            return NetObjectFactory.Create(PreviewDAL.GetPreviewAutonomous(viewLim));
        }

        /// <summary>
        /// Determines whether this Netflow object's flow direction can be changed between Unidirectional and Bidirectional using DirectionChanger control
        /// </summary>
        public override bool IsDirectional
        {
            get
            {
                return true;
            }
        }
    }
}
