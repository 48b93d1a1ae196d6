/*
 * Carries the filter, sort and search options for querying applications. Every include flag starts
 * true except the app key, full app name and unmonitored traffic options, so a fresh instance asks
 * for all applications, sorted ascending. The TCP/UDP and enabled/disabled setters guard each
 * other, so at least one flag of each pair stays true.
 */
namespace ValteMex.Orion.NetFlow
{
    public class ApplicationDALCriteria
    {
        /// <summary>
        /// Holds the default AppSortColumn value unless a caller sets one.
        /// </summary>
        private AppSortColumn _sortColumn;
        private SortStyle _sortType = SortStyle.Ascending;
        private bool _includeTCP = true;
        private bool _includeUDP = true;
        private bool _includeDisabled = true;
        private bool _includeEnabled = true;
        private bool _includeSingle = true;
        private bool _includeMulti = true;
        private bool _includeAppKey = false;
        private bool _includeFullAppName = false;
        private bool _includeUnmonitoredTraffic = false;
        private string _searchStr;

        public bool IncludeUnmonitoredTraffic
        {
            get
            {
                return _includeUnmonitoredTraffic;
            }
            set
            {
                _includeUnmonitoredTraffic = value;
            }
        }

        public bool IncludeFullAppName
        {
            get
            {
                return _includeFullAppName;
            }
            set
            {
                _includeFullAppName = value;
            }
        }

        public bool IncludeAppKey
        {
            get
            {
                return _includeAppKey;
            }
            set
            {
                _includeAppKey = value;
            }
        }

        /// <summary>
        /// Unlike the protocol and enabled pairs, SinglePort and MultiPort have no guard, so both
        /// can be false at once.
        /// </summary>
        public bool SinglePort
        {
            get
            {
                return _includeSingle;
            }
            set
            {
                _includeSingle = value;
            }
        }

        public bool MultiPort
        {
            get
            {
                return _includeMulti;
            }
            set
            {
                _includeMulti = value;
            }
        }

        public AppSortColumn SortColumn
        {
            get
            {
                return _sortColumn;
            }
            set
            {
                _sortColumn = value;
            }
        }

        public SortStyle SortType
        {
            get
            {
                return _sortType;
            }
            set
            {
                _sortType = value;
            }
        }

        public bool IncludeTCP
        {
            get
            {
                return _includeTCP;
            }
            set
            {
                _includeTCP = value;
                // If both protocols would now be excluded, UDP is switched back on. For example,
                // setting IncludeUDP to false and then IncludeTCP to false leaves TCP false and
                // UDP true.
                if ((!IncludeTCP) && (!IncludeUDP))
                {
                    this._includeUDP = true;
                }
            }
        }

        public bool IncludeUDP
        {
            get
            {
                return _includeUDP;
            }
            set
            {
                _includeUDP = value;
                // Mirror of the IncludeTCP guard: clearing UDP while TCP is already off turns TCP
                // back on. UDP keeps the value just assigned and TCP reads true.
                if ((!IncludeTCP) && (!IncludeUDP))
                {
                    this._includeTCP = true;
                }
            }
        }

        public bool IncludeDisabled
        {
            get
            {
                return _includeDisabled;
            }
            set
            {
                _includeDisabled = value;
                // Same pairing for enabled state: excluding disabled applications while enabled
                // ones are already excluded forces IncludeEnabled back to true.
                if ((!IncludeEnabled) && (!IncludeDisabled))
                {
                    this._includeEnabled = true;
                }
            }
        }

        public bool IncludeEnabled
        {
            get
            {
                return _includeEnabled;
            }
            set
            {
                _includeEnabled = value;
                // Counterpart of the IncludeDisabled guard, so both flags can never be false
                // together; the flag set last keeps its value and the other reverts to true.
                if ((!IncludeEnabled) && (!IncludeDisabled))
                {
                    this._includeDisabled = true;
                }
            }
        }

        public string SearchString
        {
            get
            {
                return _searchStr;
            }
            set
            {
                _searchStr = value;
            }
        }


        /// <summary>
        /// Nullable; it stays null unless a caller assigns a group ID.
        /// </summary>
        public int? SearchIPGroupID { get; set; }
    }
}
