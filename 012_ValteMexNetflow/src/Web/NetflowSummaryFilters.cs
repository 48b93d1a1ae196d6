/*
 * Builds a summary net object from a filter key. The constructor parses the key into a filter
 * collection and rejects any key that is not recognised as a summary. It adds the global default
 * summary flow direction when no direction filter is present. It then stores the collection in its
 * own field and, wrapped in WebFilters, in the base class. The chart SQL hooks throw because
 * summaries are charted by web report generation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Web.Reporting.Filters;
using ValteMex.Orion.Web;

namespace ValteMex.Netflow.Web
{
	public class NetflowSummaryFilters : NetflowObject
	{
        private readonly Log _log = new Log();
        /// <summary>
        /// Hides the base _filters field. The constructor sets both, and Filters returns this raw
        /// collection rather than the base WebFilters wrapper.
        /// </summary>
        private new readonly IFilterCollection _filters;

		public NetflowSummaryFilters(string netObjectId)
		{
            var filterCollection = FiltersHelper.NetObjectIdToFilterCollection(netObjectId);

		    if (FiltersHelper.IsSummary(filterCollection))
		    {
		        NetObjectID = netObjectId;
		        _filters = filterCollection;
                if (!filterCollection.Any(filter => filter is FlowDirectionFilter))
                {
                    // Parses the global default direction setting by enum name; an unknown name
                    // makes Enum.Parse throw ArgumentException.
                    filterCollection.FlowDirection = (FlowDirectionFilter.FlowDirectionType)Enum.Parse(typeof(FlowDirectionFilter.FlowDirectionType), GlobalSettingsDALCached.DefaultSummaryFlowDirection);
                }
                base._filters = new WebFilters(filterCollection);

		    }
		    else
		    {
                _log.DebugFormat("Failed to construct a NetflowSummaryFilters with key \"{0}\".", netObjectId);
		        throw new ArgumentException("Cannot construct a NetflowSummaryFilters from a key that does not begin with \"NSF\" followed by single separator (-,_,=,:,#, ,.) folowed by filters specification");
		    }
		}

        public new IFilterCollection Filters { get { return _filters; } }

        public override string UnfilteredNetObjectID { get { return NetObjectID; } }

        protected override string GetTotalBytesChartSQL() { throw new NotSupportedException("Summaries are charted by the web reporting generation."); }
        protected override string GetTotalPacketsChartSQL() { throw new NotSupportedException("Summaries are charted by the web reporting generation."); }
        protected override string GetUniqueVisitorsChartSQL() { throw new NotSupportedException("Summaries are charted by the web reporting generation."); }

	    public override string Name
		{
			get { return "Summary"; }
		}

		public override bool IsDirectional
		{
			get { return false; }
		}

		public static IEnumerable<NetObject> GetAllObjects()
		{
			return new List<NetObject>();
		}
	}
}
