/*
 * Represents a CBQoS class map, addressed by a key that starts with "CCM:", as a NetflowObject.
 * The constructor upper-cases the key, reads the numeric class-map id that follows "CCM:" and
 * builds the filter collection from the same key, so the inherited report methods run against
 * those filters. Name looks up the class name through CBQoSDAL, and the three chart-SQL methods
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Orion.Web;
using ValteMex.Netflow.Web.DAL;

namespace ValteMex.Netflow.Web
{
	public class NetflowCBQoS : NetflowObject
	{
		static readonly Log _log = new Log();
		readonly int _classMapId;

		public NetflowCBQoS(string pNetObjectID)
		{
			string netObjectID = pNetObjectID.ToUpper();

			// The check runs on the upper-cased key, so "ccm:12" is accepted and stored as
			// "CCM:12".
			if (netObjectID.StartsWith("CCM:"))
			{
				base.NetObjectID = netObjectID;

				try
				{
					const string pattern = @"^CCM:\d+";
					// For "CCM:12;X" the regex matches "CCM:12" and Substring(4) yields "12". If
					// no digit follows "CCM:", the match value is empty and Substring(4) throws;
					// the catch below logs that and rethrows it.
					_classMapId = Convert.ToInt32((new Regex(pattern)).Match(netObjectID).Value.Substring(4));
					// Substring(1) drops only the first character, so "CCM:12;X" reaches
					// FilterCollection as "CM:12;X".
					_filters = new FilterCollection(netObjectID.Substring(1));
				}
				catch (Exception ex)
				{
					_log.Error(string.Format("Failed to construct a NetflowCBQoS with NetObjectID \"{0}\": {1}", netObjectID, ex.Message), ex);
					throw;
				}
			}
			else
			{
				_log.DebugFormat("Failed to construct a NetflowCBQoS with key \"{0}\".", netObjectID);
				throw new ArgumentException("Cannot construct a NetflowCBQoS from a key that does not begin with \"CCM:\".");
			}
		}

		public override string IconPath
		{
			get { return GetIconPath("default"); }
		}

		public static string GetIconPath(string ipAddress)
		{
			return IconPathHelper.VerifyIconPath(@"/NetPerfMon/images/Endpoints/{0}.gif", ipAddress);
		}

		public override string UnfilteredNetObjectID
		{
			get
			{
				// Keeps only the class-map id and the source filter id, so any period or other
				// filters in the key are dropped. Class map 12 with source id X gives "CCM:12;X".
				return string.Format("CCM:{0};{1}", _classMapId, _filters.NetflowSource.FilterID);
			}
		}

		public int ClassMapID
		{
			get { return _classMapId; }
		}

		protected override string GetTotalBytesChartSQL()
		{
			throw new NotSupportedException();
		}

		protected override string GetTotalPacketsChartSQL()
		{
			throw new NotSupportedException();
		}

		protected override string GetUniqueVisitorsChartSQL()
		{
			throw new NotSupportedException();
		}

		public override string Name
		{
			// The lookup runs on every read; the result is not cached.
			get { return Netflow.Reporting.ReportingDAL.CBQoSDAL.GetClassName(ClassMapID); }
		}


		public static NetObject GetPreviewObject(Limitation viewLim)
		{
			return NetObjectFactory.Create(PreviewDAL.GetPreviewCBQoS(viewLim));
		}

		/// <summary>
		/// Always returns an empty list.
		/// </summary>
		public static IEnumerable<NetObject> GetAllObjects()
		{
			return new List<NetObject>();
		}
	}
}
