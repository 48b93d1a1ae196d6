/*
 * Base for NetFlow view objects that hold a FilterCollection in _filters, which the subclass
 * assigns, and pass every report request to one DAL per report kind with those filters, a row
 * count and direction flags. The Get* methods return a ReportingDS and the Begin* methods return
 * an IAsyncNTAResult. The overloads that take an interval also pass the global
 * progressive-charting setting, and the overloads that take ids pass that list on. Node, Interface
 * and Parent are built from the filters' netflow source. Static helpers run a SQL query and turn
 * each row into an object through a delegate, with an option to filter the results by the current
 * Limitation.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using ValteMex.Logging;
using ValteMex.Netflow.DAL;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Orion.Common;
using ValteMex.Orion.NPM.Web;
using ValteMex.Orion.Web;
using ValteMex.Orion.Web.DisplayTypes;

namespace ValteMex.Netflow.Web
{
	public abstract class NetflowObject : NetObject
	{
		private static readonly Log _log = new Log();
		/// <summary>
		/// Factory that ConstructNetflowObjects calls once per row while the reader is positioned
		/// on that row.
		/// </summary>
		protected delegate NetflowObject CreateNetflowObj(IDataReader reader);

		/// <summary>
		/// The subclass constructor must set this. Almost every member reads it, so a null value
		/// makes those members throw NullReferenceException.
		/// </summary>
		protected FilterCollection _filters;
		/// <summary>
		/// Each object gets its own set of DAL instances; nothing is shared between objects.
		/// </summary>
		protected ApplicationsDAL   AppsDAL = new ApplicationsDAL();
		protected CountriesDAL      CountriesDAL = new CountriesDAL();
		protected DomainsDAL        DomainsDAL = new DomainsDAL();
		protected HostsDAL          HostsDAL = new HostsDAL();
		protected IPGroupsDAL       IPGroupsDAL = new IPGroupsDAL();
		protected ProtocolsDAL      ProtocolsDAL = new ProtocolsDAL();
		protected TypesOfServiceDAL TypesOfServiceDAL = new TypesOfServiceDAL();
		protected ConversationsDAL  ConversationsDAL = new ConversationsDAL();
		/// <summary>
		/// This instance also carries the StatsId that the CBQoS report methods set just before
		/// each call.
		/// </summary>
		protected CBQoSDAL		    CBQoSDAL = new CBQoSDAL();

		protected DataTable realtimeReport;
		/// <summary>
		/// The Interface and Node getters cache their values here after the first successful
		/// creation.
		/// </summary>
		private Interface _interface;
		private Node      _node;

		public abstract string UnfilteredNetObjectID { get; }

		/// <summary>
		/// GetTotalByteDetails, GetTotalPacketDetails and GetUniqueVisitorsDetails run the SQL
		/// these methods build. A subclass that throws here, as NetflowCBQoS does, makes those
		/// methods throw as well.
		/// </summary>
		[Obsolete("This method is a carry-over from the COM+ interoperability facade, NetflowCOMInterop, and should not be used.")]
		protected abstract string GetTotalBytesChartSQL();
		[Obsolete("This method is a carry-over from the COM+ interoperability facade, NetflowCOMInterop, and should not be used.")]
		protected abstract string GetTotalPacketsChartSQL();
		[Obsolete("This method is a carry-over from the COM+ interoperability facade, NetflowCOMInterop, and should not be used.")]
		protected abstract string GetUniqueVisitorsChartSQL();

		public string Period
		{
			get
			{
				// Any failure, for example a null Period, is logged at debug level and read as an
				// empty string.
				try
				{ return _filters.Period.PeriodName; }
				catch (Exception ex)
				{
				    _log.DebugFormat("Caught exception in Period get: \"{0}\"", ex.Message);
					return string.Empty;
				}
			}
			set
			{
				// The previous name is read outside the try, so a failure on this line reaches the
				// caller.
				string prev = _filters.Period.PeriodName;

				try
				{ _filters.Period = new TimePeriod(value); }
				catch (Exception ex)
				{
				    _log.DebugFormat("Caught exception in Period set: \"{0}\"", ex.Message);
					_filters.Period = new TimePeriod(prev);
				}
			}
		}

		public virtual FilterCollection Filters
		{
			get { return _filters; }
		}

		public string FilterID
		{
			get { return _filters.FilterID; }
		}

		public string NetflowSourceID
		{
			get { return _filters.NetflowSource.FilterID; }
		}

		public Node Node
		{
			get
			{
				// The node is created once from "N:" plus the source's NodeID; a later change to
				// the filters' source does not update the cached node.
				if (_node == null)
				{
					_node = (Node)NetObjectFactory.Create(string.Format("N:{0}", _filters.NetflowSource.NodeID));
				}
				return _node;
			}
		}

		public Interface Interface
		{
			get
			{
				// The interface is only created for an InterfaceFilter source. For any other
				// source it stays null and the check repeats on every read.
				if (_interface == null && _filters.NetflowSource is InterfaceFilter)
				{
					// The source's FilterID is used directly as the NetObject key for the
					// interface.
					_interface = (Interface)NetObjectFactory.Create(_filters.NetflowSource.FilterID);
				}
				return _interface;
			}
		}

		public Bytes GetTotalBytes()
		{
			// The total is computed over the current filters, so it follows any Period change made
			// through the setter.
			return new Bytes(ScalarReports.GetTotalBytes(_filters));
		}

		public Packets GetTotalPackets()
		{
			return new Packets(ScalarReports.GetTotalPackets(_filters));
		}


		public ReportingDS GetAppsReport(int rowCount)
		{
			return GetAppsReport(rowCount, false);
		}

		public virtual ReportingDS GetAppsReport(int rowCount, bool includeAreaChartData)
		{
			// Direction comes from the filters (Tx is Egress, Rx is Ingress), not from a
			// parameter.
			return AppsDAL.GetReport(_filters, rowCount, Tx, Rx, includeAreaChartData);
		}


		public virtual IAsyncNTAResult BeginGetAppsReport(int rowCount, bool includeAreaChartData)
		{
			return AppsDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData);
		}


		public virtual IAsyncNTAResult BeginGetAppsReport(int rowCount, bool includeAreaChartData, int interval)
		{
			// GlobalSettingsDAL.ProgressiveCharting is read at the time of each call, not cached
			// on this object.
			return AppsDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting);
		}

		public virtual IAsyncNTAResult BeginGetAppsReport(int rowCount, bool includeAreaChartData, int interval, ArrayList ids)
		{
			return AppsDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids);
		}

		public IAsyncNTAResult BeginGetAppsReport(int rowCount)
		{
			return BeginGetAppsReport(rowCount, false);
		}


		public ReportingDS GetCountriesReport(int rowCount)
		{
			// This overload turns off area-chart data and asks for both directions, whatever the
			// filters' direction.
			return GetCountriesReport(rowCount, false, true, true);
		}

		public virtual ReportingDS GetCountriesReport(int rowCount, bool includeAreaChartData, bool tx, bool rx)
		{
			// Unlike the apps report, the direction flags here come from the caller.
			return CountriesDAL.GetReport(_filters, rowCount, tx, rx, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetCountriesReport(int rowCount, bool includeAreaChartData, bool tx, bool rx)
		{
			return CountriesDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetCountriesReport(int rowCount, bool includeAreaChartData, bool tx, bool rx, int interval, CountriesDAL.CountryResourceType countryResourceType)
		{
			return CountriesDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, countryResourceType);
		}

		public virtual IAsyncNTAResult BeginGetCountriesReport(int rowCount, bool includeAreaChartData, bool tx, bool rx, int interval, ArrayList ids, CountriesDAL.CountryResourceType countryResourceType)
		{
			return CountriesDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids, countryResourceType);
		}

		public IAsyncNTAResult BeginGetCountriesReport(int rowCount, bool includeAreaChartData)
		{
			// Both directions are always requested here.
			return BeginGetCountriesReport(rowCount, includeAreaChartData, true, true);
		}

		public IAsyncNTAResult BeginGetCountriesReport(int rowCount)
		{
			return BeginGetCountriesReport(rowCount, false, true, true);
		}

		public IAsyncNTAResult BeginGetCountriesReport(int rowCount, bool tx, bool rx)
		{
			return BeginGetCountriesReport(rowCount, false, tx, rx);
		}

		public virtual ReportingDS GetConversationsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx)
		{
			return ConversationsDAL.GetReport(_filters, rowCount, tx, rx, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetConversationsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx)
		{
			return ConversationsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetConversationsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx, int interval)
		{
			return ConversationsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting);
		}

		public virtual IAsyncNTAResult BeginGetConversationsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx, int interval, ArrayList ids)
		{
			return ConversationsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids);
		}


		public virtual ReportingDS GetDomainsReport(int rowCount)
		{
			return GetDomainsReport(rowCount, false, true, true);
		}

		public virtual ReportingDS GetDomainsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx)
		{
			return DomainsDAL.GetReport(_filters, rowCount, tx, rx, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetDomainsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx)
		{
			return DomainsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetDomainsReport(int rowCount, bool tx, bool rx)
		{
			// This overload requests no area-chart data.
			return BeginGetDomainsReport(rowCount, false, tx, rx);
		}

		public virtual IAsyncNTAResult BeginGetDomainsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx, int interval)
		{
			return DomainsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting);
		}

		public virtual IAsyncNTAResult BeginGetDomainsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx, int interval, ArrayList ids)
		{
			return DomainsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids);
		}


		public virtual ReportingDS GetEndpointsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx)
		{
			return HostsDAL.GetReport(_filters, rowCount, tx, rx, includeAreaChartData);
		}
		public ReportingDS GetEndpointsReport(int rowCount)
		{
			return GetEndpointsReport(rowCount, false, true, true);
		}

		public virtual IAsyncNTAResult BeginGetEndpointsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx)
		{
			return HostsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData);
		}

		public IAsyncNTAResult BeginGetEndpointsReport(int rowCount, bool includeAreaChartData)
		{
			// Both directions are always requested, regardless of the filter direction.
			return BeginGetEndpointsReport(rowCount, includeAreaChartData, true, true);
		}
		public virtual IAsyncNTAResult BeginGetEndpointsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx, int interval)
		{
			return HostsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting);
		}

		public virtual IAsyncNTAResult BeginGetEndpointsReport(int rowCount, bool includeAreaChartData, bool tx, bool rx, int interval, ArrayList ids)
		{
			return HostsDAL.BeginGetReport(_filters, rowCount, tx, rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids);
		}
		public IAsyncNTAResult BeginGetEndpointsReport(int rowCount)
		{
			return BeginGetEndpointsReport(rowCount, false, true, true);
		}


		/// <summary>
		/// Same as BeginGetEndpointsReport(rowCount, tx, rx) without area-chart data; the name only
		/// differs.
		/// </summary>
		public IAsyncNTAResult BeginGetEndpoints(int rowCount, bool tx, bool rx)
		{
			return BeginGetEndpointsReport(rowCount, false, tx, rx);
		}


		public virtual ReportingDS GetIPAddressGroupsReport(int rowCount)
		{
			return GetIPAddressGroupsReport(rowCount, false);
		}

		public virtual ReportingDS GetIPAddressGroupsReport(int rowCount, bool includeAreaChartData)
		{
			// Like the apps report, direction comes from the filters' Egress and Ingress flags.
			return IPGroupsDAL.GetReport(_filters, rowCount, Tx, Rx, includeAreaChartData);
		}


		public virtual IAsyncNTAResult BeginGetGroupsReport(int rowCount, bool includeAreaChartData)
		{
			return IPGroupsDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData);
		}


		public virtual IAsyncNTAResult BeginGetGroupsReport(int rowCount, bool includeAreaChartData, int interval)
		{
			return IPGroupsDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting);
		}

		public virtual IAsyncNTAResult BeginGetGroupsReport(int rowCount, bool includeAreaChartData, int interval, ArrayList ids)
		{
			return IPGroupsDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids);
		}


		public IAsyncNTAResult BeginGetTopGroupsReport(int rowCount)
		{
			// Passes through to the two-argument BeginGetGroupsReport with no area-chart data.
			return BeginGetGroupsReport(rowCount, false);
		}


		public virtual ReportingDS GetProtocolsReport(int rowCount, bool includeAreaChartData)
		{
			// Protocol reports always request both directions; neither the filters' direction nor
			// a caller flag changes this.
			return ProtocolsDAL.GetReport(_filters, rowCount, true, true, includeAreaChartData);
		}


		public virtual IAsyncNTAResult BeginGetProtocolsReport(int rowCount, bool includeAreaChartData)
		{
			return ProtocolsDAL.BeginGetReport(_filters, rowCount, true, true, includeAreaChartData);
		}


		public virtual IAsyncNTAResult BeginGetProtocolsReport(int rowCount, bool includeAreaChartData, int interval)
		{
			return ProtocolsDAL.BeginGetReport(_filters, rowCount, true, true, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting);
		}

		public virtual IAsyncNTAResult BeginGetProtocolsReport(int rowCount, bool includeAreaChartData, int interval, ArrayList ids)
		{
			return ProtocolsDAL.BeginGetReport(_filters, rowCount, true, true, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids);
		}

		public IAsyncNTAResult BeginGetProtocolsReport(int rowCount)
		{
			return BeginGetProtocolsReport(rowCount, false);
		}


		public virtual ReportingDS GetTypesOfServiceReport(int rowCount, bool includeAreaChartData)
		{
			// Type-of-service reports also always request both directions.
			return TypesOfServiceDAL.GetReport(_filters, rowCount, true, true, includeAreaChartData);
		}


		public virtual IAsyncNTAResult BeginGetTosReport(int rowCount, bool includeAreaChartData)
		{
			return TypesOfServiceDAL.BeginGetReport(_filters, rowCount, true, true, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetTosReport(int rowCount, bool includeAreaChartData, int interval)
		{
			return TypesOfServiceDAL.BeginGetReport(_filters, rowCount, true, true, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting);
		}

		public virtual IAsyncNTAResult BeginGetTosReport(int rowCount, bool includeAreaChartData, int interval, ArrayList ids)
		{
			return TypesOfServiceDAL.BeginGetReport(_filters, rowCount, true, true, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids);
		}

		public IAsyncNTAResult BeginGetTopReport(int rowCount)
		{
			// Passes through to BeginGetTosReport with no area-chart data.
			return BeginGetTosReport(rowCount, false);
		}

		public virtual ReportingDS GetCBQoSReport(int rowCount, bool includeAreaChartData, string statsId)
		{
			// StatsId is stored on this object's CBQoSDAL instance right before the call and stays
			// set for later calls through that instance. Two CBQoS requests running at the same
			// time on one object therefore share the value.
			CBQoSDAL.StatsId = statsId;
			return CBQoSDAL.GetReport(_filters, rowCount, Tx, Rx, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetCBQoSReport(int rowCount, bool includeAreaChartData, string statsId)
		{
			CBQoSDAL.StatsId = statsId;
			return CBQoSDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData);
		}

		public virtual IAsyncNTAResult BeginGetCBQoSReport(int rowCount, bool includeAreaChartData, int interval, string statsId)
		{
			CBQoSDAL.StatsId = statsId;
			return CBQoSDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting);
		}

		public virtual IAsyncNTAResult BeginGetCBQoSReport(int rowCount, bool includeAreaChartData, int interval, string statsId, ArrayList ids)
		{
			CBQoSDAL.StatsId = statsId;
			return CBQoSDAL.BeginGetReport(_filters, rowCount, Tx, Rx, includeAreaChartData, interval, GlobalSettingsDAL.ProgressiveCharting, ids);
		}

		/// <summary>
		/// Tx maps to the filters' Egress flag and Rx to their Ingress flag; the report methods
		/// that take no tx or rx argument use these two.
		/// </summary>
		public virtual bool Tx
		{
			get { return _filters.Egress; }
		}
		public virtual bool Rx
		{
			get { return _filters.Ingress; }
		}

		public override bool PassesLimitation(Limitation myLimit)
		{
			// A null limitation lets every object pass.
			if (myLimit == null)
				return true;

			// Interface limitations are only checked when the source is an interface. A
			// node-sourced object against an Interfaces limitation falls through to the final
			// return and passes. Example: InterfaceID 7 passes when the limitation lists "i:7",
			// because the match ignores case.
			if (_filters.NetflowSource is InterfaceFilter &&
				myLimit.Type.TableName.Equals("Interfaces", StringComparison.InvariantCultureIgnoreCase))
			{
				foreach (string ids in myLimit.GetNetObjectIDs())
				{
					string id = string.Format("I:{0}", ((InterfaceFilter)_filters.NetflowSource).InterfaceID);
					if (ids.Equals(id, StringComparison.InvariantCultureIgnoreCase))
						return true;
				}
				return false;
			}
			else if (myLimit.Type.TableName.Equals("Nodes", StringComparison.InvariantCultureIgnoreCase))
			{
				string id = string.Format("N:{0}", _filters.NetflowSource.NodeID);
				foreach (string ids in myLimit.GetNetObjectIDs())
				{
					if (id.Equals(ids, StringComparison.InvariantCultureIgnoreCase))
						return true;
				}
				return false;
			}
			// Limitations on any other table do not restrict these objects.
			return true;
		}

		public override NetObject Parent
		{
			// An interface source gives the interface as parent; a node source gives the node.
			get { return Interface == null ? (NetObject)Node : (NetObject)Interface; }
		}

		public DataTable GetTotalByteDetails()
		{
			// The SQL comes from the subclass. The DAL that runs it differs by method:
			// BytesTransferredDAL runs both the byte and the packet queries, and UniqueVisitorsDAL
			// runs the visitor query.
			string sqlQuery = GetTotalBytesChartSQL();
			return BytesTransferredDAL.GetData(sqlQuery);
		}

		public DataTable GetTotalPacketDetails()
		{
			string sqlQuery = GetTotalPacketsChartSQL();
			return BytesTransferredDAL.GetData(sqlQuery);
		}

		public DataTable GetUniqueVisitorsDetails()
		{
			string sqlQuery = GetUniqueVisitorsChartSQL();
			return UniqueVisitorsDAL.GetData(sqlQuery);
		}

		protected static IEnumerable<NetObject> GetNetflowObjects(string query, CreateNetflowObj createObj)
		{
			// Limitation.Filter applies the current view's limitation to the built objects; the
			// NotFiltered variant below returns them all.
			return Limitation.Filter(ConvertList(ConstructNetflowObjects(query, createObj)));
		}

		protected static IEnumerable<NetObject> GetNetflowObjectsNotFiltered(string query, CreateNetflowObj createObj)
		{
			return ConvertList(ConstructNetflowObjects(query, createObj));
		}

		/// <summary>
		/// As an iterator, this runs nothing until the sequence is enumerated, and each new
		/// enumeration runs the query again on a new connection. The connection, command and reader
		/// stay open across yields and are disposed when enumeration ends or the enumerator is
		/// disposed.
		/// </summary>
		protected static IEnumerable<NetflowObject> ConstructNetflowObjects(string query, CreateNetflowObj createObj)
		{
			using (SqlConnection connection = DatabaseFunctions.OpenNewDatabaseConnection())
			{
				using (SqlCommand command = new SqlCommand(query, connection))
				{
					using (IDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// The delegate must read what it needs before returning, because the
							// next Read moves the reader to the next row.
							yield return createObj(reader);
						}
					}
				}
			}
		}

		/// <summary>
		/// The filters of an object of the web reporting generation (NetflowAS, NetflowASConv,
		/// NetflowSummaryFilters) as the members here read them: its own filter id, source, period and
		/// direction. That generation writes its reports, so the SQL generation's throw.
		/// </summary>
		protected class WebFilters : FilterCollection
		{
			/// <summary>
			/// The wrapped collection stays referenced, so FilterID always reflects its current
			/// value.
			/// </summary>
			private readonly ValteMex.Netflow.Reporting.Common.Filters.IFilterCollection _web;
			private readonly INetflowSourceFilter _source;

			public WebFilters(ValteMex.Netflow.Reporting.Common.Filters.IFilterCollection web)
			{
				_web = web;
				// A null source stays null. An interface source becomes an InterfaceFilter, and
				// any other source becomes a NodeFilter built from the same FilterID.
				if (web.NetflowSource != null)
					_source = web.NetflowSource is ValteMex.Netflow.Reporting.Common.Filters.INetflowInterfaceFilter
						? (INetflowSourceFilter)new InterfaceFilter(web.NetflowSource.FilterID) : new NodeFilter(web.NetflowSource.FilterID);
				// The period and direction are copied once here, so later changes to the wrapped
				// collection's period or direction are not seen.
				PeriodFilter = new TimePeriodFilter(web.PeriodFilter.FilterID);
				FlowDirection = web.FlowDirection;
			}

			public override string FilterID { get { return _web.FilterID; } }
			public override INetflowSourceFilter NetflowSource { get { return _source; } }
			public override string FilterSQL { get { throw new NotSupportedException("The web reporting generation reports this object."); } }
		}
	}
}
