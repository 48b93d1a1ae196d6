/*
 * Caches report DataTables per browser session in the shared Netflow cache, or discards them when
 * the global caching setting is off. Each call picks a cache through Instance, builds a
 * session-scoped key through AddKeyPrefix, then stores the table with an absolute expiry or reads
 * it back.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;

using ValteMex.Logging;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Common.Caching;

namespace ValteMex.Netflow.Web.Reporting.Caching {
	public class ResourceDSCache {

		/// <summary>
		/// Evaluated on each call; when caching is disabled, a fresh EmptyCache makes AddItem do
		/// nothing and GetItem return null.
		/// </summary>
		private static INetflowCache Instance(HttpContext httpContext) {

			return GlobalSettingsDALCached.CachingSystemEnabled ? WebNetflowCache.Instance(httpContext) : (INetflowCache) new EmptyCache(); 

		}

		private static string AddKeyPrefix(string key, HttpSessionState sessionState) {
			string sessionID;

			// The first call in a session creates and stores its GUID, so key "top" becomes
			// "ResourceDSCache_<guid>_top" and two sessions never read each other's tables.
			if (sessionState["NTAResourceDSCacheID"] == null) {

				sessionID = Guid.NewGuid().ToString();
				sessionState["NTAResourceDSCacheID"] = sessionID;

			} else sessionID = (string) sessionState["NTAResourceDSCacheID"];

			string prefix = String.Concat("ResourceDSCache_", sessionID, "_");

			return String.Concat(prefix, key);
		}

		public static void AddItem(HttpContext httpContext, HttpSessionState httpSession, string key, DataTable data) {

			// Absolute expiry: with a 10-minute setting, an item added at time t is gone after t
			// plus 10 minutes, even if it was read meanwhile.
			DateTime expires = DateTime.Now.AddMinutes(GlobalSettingsDALCached.CachingSystemExpirationMinutes);

			Instance(httpContext).Set(AddKeyPrefix(key, httpSession), null, data, expires, null);

		}

		public static DataTable GetItem(HttpContext httpContext, HttpSessionState httpSession, string key) {

			object objData = Instance(httpContext).Get(AddKeyPrefix(key, httpSession));

			// A miss, an expired item and a disabled cache all yield null, so callers must rebuild
			// the table in each of those cases.
			return objData == null ? null : (DataTable) objData;

		}

		/// <summary>
		/// Dummy empty cache used when the caching system is disabled.
		/// </summary>
		internal class EmptyCache: INetflowCache {

			public int Count {
				get { return 0; }
			}

			/// <summary>
			/// Both Set overloads discard the value, so Count stays 0 and enumeration yields
			/// nothing.
			/// </summary>
			public void Set(string key, string[] associatedKeys, object value, DateTime absoluteExpiration, NetflowCacheItemUpdateCallback onUpdateCallback) {
				
			}

			public void Set(string key, string[] associatedKeys, object value, TimeSpan slidingExpiration, NetflowCacheItemUpdateCallback onUpdateCallback) {
				
			}

			public object Get(string key) {
				return null;
			}

			public object Remove(string key) {
				return null;
			}

			public IEnumerator GetEnumerator() {
				return new ArrayList().GetEnumerator();
			}

		}

	}

}
