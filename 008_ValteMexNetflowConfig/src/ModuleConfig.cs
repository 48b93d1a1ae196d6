/*
 * Exposes settings from an XML config file as static read-only properties, each of which calls
 * TryUpdate before returning a cached field. TryUpdate checks the file's last write time at most
 * once every 30 seconds and, if the file is newer, reloads every value under a writer lock. The
 * typed helpers fall back to a default when a node is absent or unparsable. Each lock wait is
 * capped at 250 ms, and on timeout the previously cached values are returned.
 */
using System;
using System.Web;
using System.Xml;
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.Netflow.Config
{
	public static class ModuleConfig
	{
        private static readonly Log _log = new Log();
        private static readonly System.Threading.ReaderWriterLock _lock = new System.Threading.ReaderWriterLock();
        /// <summary>
        /// Resolved once, when the class is first used, through the current request's server path
        /// mapping.
        /// </summary>
        static readonly string _path = HttpContext.Current.Server.MapPath("/Orion/TrafficAnalysis/TrafficAnalysis.config");
        /// <summary>
        /// Both start at MinValue, so the first property access runs the check and any real file
        /// time counts as newer.
        /// </summary>
        static DateTime _lastCheck = DateTime.MinValue;
        static DateTime _lastModified = DateTime.MinValue;

		/// <summary>
		/// These initial values serve until the first successful load.
		/// </summary>
		static int _asyncPollTime = 1500;
		static int _asyncActivityTimeout = 5;
		static bool _useAsync = true;

        static Dictionary<string, bool> _loadByIntervals = new Dictionary<string,bool>();

		static int _refreshTime = 5;
		static bool _useRefresh = false;


		static int _maxPoolSize = 1000; 
		/// <summary>
		/// Holds 5 only until the first load; after that, a missing element yields 10.
		/// </summary>
		static int _maxChartIntervals = 5;
		static int _progressiveChartTimeThreshold = 60;
		static int _maxSearchResults = 5000;
		static int _maxSearchResultsPerPage = 250;

		static string _upgradeContentURL = "/Orion/TrafficAnalysis/Utils/UpgradeContent.aspx";

		public static int EnableProgressiveChartTimeThreshold
		{
			get { TryUpdate(); return _progressiveChartTimeThreshold; }
		}
			
		public static int AsyncPollTime
		{
			get { TryUpdate(); return _asyncPollTime; }
		}

		public static int AsyncActivityTimeout
		{
			get { TryUpdate(); return _asyncActivityTimeout; }
		}

		public static bool UseAsync
		{
			get { TryUpdate(); return _useAsync; }
		}

		public static bool AutoRefresh
		{
			get { TryUpdate(); return _useRefresh; }
		}

		public static int RefreshTime
		{
			get { TryUpdate(); return _refreshTime; }
		}

		public static int MaxPoolSize
		{
			get { TryUpdate(); return _maxPoolSize; }
		}

		public static int MaxChartIntervals
		{
			get { TryUpdate(); return _maxChartIntervals; }
		}

		public static int MaxSearchResults
		{
			get { TryUpdate(); return _maxSearchResults; }
		}

		public static int MaxSearchResultsPerPage
		{
			get { TryUpdate(); return _maxSearchResultsPerPage; }
		}

        /// <summary>
        /// A reload swaps in a new dictionary rather than mutating this one, so a caller holding an
        /// earlier reference keeps the old contents.
        /// </summary>
        public static Dictionary<string, bool> LoadByIntervals
        {
            get { TryUpdate(); return _loadByIntervals; }
        }

		public static string UpgradeContentURL
		{
			get { TryUpdate(); return _upgradeContentURL; }
		}

        private static void TryUpdate()
        {
            try {
                // this requests a ReaderLock, and if it fails within 250ms, just reads old data
                _lock.AcquireReaderLock(250);
                try {
                    // For example, with the last check at 10:00:00, a call at 10:00:20 skips the
                    // check, while one at 10:00:31 performs it.
                    if( _lastCheck.AddSeconds(30) < DateTime.Now ) {
                        // Stamped before the upgrade, so a timed-out upgrade still delays the next
                        // attempt by another 30 seconds.
                        _lastCheck = DateTime.Now;
                        // the UpgradeToWriterLock method upgrades the reader lock to a write lock,
                        // or will fail if 250ms pass w/o getting one, falling back on old data
                        System.Threading.LockCookie lockCookie = _lock.UpgradeToWriterLock(250);
                        try {
                            DateTime currentLastModified = System.IO.File.GetLastWriteTime(_path);

                            // Only a strictly later write time triggers a reload, so a file
                            // restored with an older timestamp is not picked up.
                            if (currentLastModified > _lastModified)
                            {
                                _lastModified = currentLastModified;
                                XmlDocument doc = new XmlDocument();
                                // With no resolver, external DTDs and entities are not fetched
                                // while loading.
                                doc.XmlResolver = null;
                                doc.Load(_path);

                                _useAsync = GetValueBool(doc, "/configuration/ajax/useAjax", true);
                                _asyncPollTime = GetValueInt(doc, "/configuration/ajax/pollTime", 1500);
                                _asyncActivityTimeout = GetValueInt(doc, "/configuration/ajax/activityTimeout", 5);

                                _useRefresh = GetValueBool(doc, "/configuration/autoRefresh/enable", false);
                                _refreshTime = GetValueInt(doc, "/configuration/autoRefresh/interval", 5);

                                _maxPoolSize = GetValueInt(doc, "/configuration/SQLConnectionString/maxPoolSize", 1000);
                                _maxChartIntervals = GetValueInt(doc, "/configuration/maxChartIntervals", 10);

                                _maxSearchResults = GetValueInt(doc, "/configuration/maxSearchResults", 5000);
                                _maxSearchResultsPerPage = GetValueInt(doc, "/configuration/maxSearchResultsPerPage", 250);

                                _upgradeContentURL = GetValueString(doc, "/configuration/UpgradeContentURL", "/Orion/TrafficAnalysis/Utils/UpgradeContent.aspx");	
                                // The fallback is the current value, so a missing element keeps
                                // whatever was last loaded, initially 60.
                                _progressiveChartTimeThreshold = GetValueInt(doc, "/configuration/progressiveChartThreshold", _progressiveChartTimeThreshold);

                                // Built separately and assigned at the end, so readers never see a
                                // half-filled dictionary.
                                Dictionary<string, bool> loadByIntervals = new Dictionary<string, bool>();
                                string selectNode = "/configuration/loadByIntervals";
                                XmlNode loadByIntervalsNode = doc.SelectSingleNode(selectNode);
                                if (loadByIntervalsNode != null)
                                {
                                    foreach( XmlNode child in loadByIntervalsNode.ChildNodes )
                                    {
                                        // Text, whitespace and comment nodes are skipped; each
                                        // element becomes a key under its own name.
                                        if (child.NodeType != XmlNodeType.Element)
                                            continue;
                                        // The path is re-selected by name, so duplicate element
                                        // names all take the first match's value; an unparsable
                                        // value defaults to true.
                                        loadByIntervals[child.Name] = GetValueBool(doc, selectNode + "/" + child.Name, true);
                                    }
                                }
                                _loadByIntervals = loadByIntervals;
                            }
                        } finally {
                            // Returns to the reader lock, which the outer finally then releases,
                            // keeping acquire and release balanced.
                            _lock.DowngradeFromWriterLock( ref lockCookie );
                        }
                    }
                } catch( ApplicationException ) {
                    _log.DebugFormat( "Time out on accessing config file detected. Previous value will be returned." );
                } finally {
                    _lock.ReleaseReaderLock();
                }
            } catch( ApplicationException ) {
                _log.DebugFormat( "Time out on accessing config file detected. Previous value will be returned." );
            }
        }

        /// <summary>
        /// int.TryParse accepts surrounding whitespace, so " 42 " yields 42, while "abc" or a
        /// missing node logs and returns the default.
        /// </summary>
        private static int GetValueInt(XmlNode node, string selectNode, int defaultValue)
		{
			XmlNode valueNode = node.SelectSingleNode(selectNode);
			int result;
			if(valueNode == null || !int.TryParse(valueNode.InnerText, out result))
			{
                _log.DebugFormat("No element at {1} found in file {0}; defaulting to {2}.", _path, selectNode, defaultValue);
				result = defaultValue;
			}
			return result;
		}

        /// <summary>
        /// Any present node wins over the default, even one with no text.
        /// </summary>
        private static string GetValueString(XmlNode node, string selectNode, string defaultValue)
		{
			XmlNode valueNode = node.SelectSingleNode(selectNode);
			if(valueNode == null)
			{
                _log.DebugFormat("No element at {1} found in file {0}; defaulting to {2}.", _path, selectNode, defaultValue);
				return defaultValue;
			}
			else
			{
				return valueNode.InnerText;
			}
		}

        /// <summary>
        /// bool.TryParse takes only "true" or "false" in any case, so values such as "1" or "yes"
        /// fall back to the default.
        /// </summary>
        private static bool GetValueBool(XmlNode node, string selectNode, bool defaultValue)
		{
			XmlNode valueNode = node.SelectSingleNode(selectNode);
			bool result;
			if(valueNode == null || !bool.TryParse(valueNode.InnerText, out result))
			{
                _log.DebugFormat("No element at {1} found in file {0}; defaulting to {2}.", _path, selectNode, defaultValue);
                result = defaultValue;
			}
			return result;
		}
	}
}
