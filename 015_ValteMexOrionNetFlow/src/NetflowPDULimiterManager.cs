/*
 * Keeps a per-node percentage limit that tightens while a node's count of detail tables keeps
 * growing past a threshold, and drops it once the count falls back. RefreshBalance is the only
 * writer: it reads each node's table count from NetFlowDetailDAL, then creates, steps down or
 * removes that node's limiter. IsNodeLimited, NodeLimitation, NeedLimitation and ExistLimitation
 * read the same dictionary under a shared ReaderWriterLock. Configuration is read once, when
 * Instance first builds the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// All limiter state lives in _limitercol, guarded by _lock, inside the one object returned by
    /// Instance.
    /// </summary>
    internal class NetflowPDULimiterManager
    {
        /// <summary> The single instance of the NetflowPDULimiterManager</summary>
        private static NetflowPDULimiterManager _instance;
        private readonly Log _log = new Log();
        /// <summary>
        /// Extra detail tables a node may hold beyond the retained 15-minute increments before it
        /// counts as over the limit; values under 2 become 5.
        /// </summary>
        private int _allowance;
        /// <summary>
        /// Percentage points taken off a node's limit at each qualifying growth step; negative
        /// values become 5.
        /// </summary>
        private int _restrictionStep;
        /// <summary>
        /// Guards _limitercol; every acquire here uses a 300 ms timeout, and a timeout raises an
        /// exception instead of waiting longer.
        /// </summary>
        private System.Threading.ReaderWriterLock _lock = new System.Threading.ReaderWriterLock();

        /// <summary>
        /// PduLimit is -1 until the first restriction step, then a percentage counting down from
        /// 100; PreviousTablesCount is the table count that later growth is measured against.
        /// </summary>
        private class NetflowPDULimiter
        {
            public int PduLimit { get; set; }
            public int PreviousTablesCount { get; set; }

            public NetflowPDULimiter()
            {
                PduLimit = -1;
            }

            /// <summary>
            /// Lowers PduLimit by limitstep and reports whether it did. With a step of 5: -1
            /// becomes 100 and then 95, later calls give 90, 85 and so on down to 0, and from then
            /// on it returns false. A step of 0 leaves the value as it is but still returns true
            /// while it is not 0.
            /// </summary>
            public bool AddLimit(int limitstep)
            {
                if (limitstep < 0)
                {
                    throw new ArgumentException("limitstep");
                }
                // The first non-zero step starts from a full 100, not from the -1 marker.
                if (PduLimit == -1 && limitstep != 0)
                {
                    PduLimit = 100;
                }
                if (PduLimit != 0)
                {
                    PduLimit -= limitstep;
                    if (PduLimit < 0 && limitstep != 0)
                    {
                        PduLimit = 0;
                    }

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Maps node id to limiter; a node stays here from its first over-limit refresh until a
        /// refresh finds it back at or under the threshold.
        /// </summary>
        private Dictionary<int, NetflowPDULimiter> _limitercol = new Dictionary<int, NetflowPDULimiter>();
        private bool _enabled;
        private int _globalRestriction;
        private int _globalMinimumFlows;
        private int _dataPercentageRestriction;

        /// <summary>
        /// Constructor
        /// </summary>
        protected NetflowPDULimiterManager()
        {
            _allowance = Allowance;
            _restrictionStep = RestrictionStep;
            _enabled = Enabled;
            _globalRestriction = GlobalRestriction;
            _globalMinimumFlows = GlobalMinimumFlows;
            _dataPercentageRestriction = ValteMex.Orion.NetFlow.Common.DAL.Settings.GetInt("pduLimiter", "dataPercentageRestriction", 0);

            if (_allowance < 2)
            {
                _log.ErrorFormat("Invalid allowance value {0} - default value 5 will be used", _allowance);
                _allowance = 5;
            }
            if (_restrictionStep < 0)
            {
                _log.ErrorFormat("Invalid restrictionStep value {0} - default value 5 will be used", _restrictionStep);
                _restrictionStep = 5;
            }

            if (!_enabled)
            {
                _log.Info("PDU limiter is disabled");
            }
        }

        /// <summary>
        /// Built on first access, so the settings are read only then, and later configuration
        /// changes do not reach this instance.
        /// </summary>
        public static NetflowPDULimiterManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NetflowPDULimiterManager();
                }

                return _instance;
            }
        }

        public int DataPercentageRestriction
        {
            get { return _dataPercentageRestriction; }
        }

        /// <summary>
        /// True while any node has a limiter, whatever its current PduLimit is, including -1.
        /// </summary>
        public bool ExistLimitation
        {
            get
            {
                _lock.AcquireReaderLock(300);
                try
                {
                    return _limitercol.Count != 0;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
        }

        public bool IsNodeLimited(int nodeid)
        {
            bool ret = false;
            _lock.AcquireReaderLock(300);
            try
            {
                ret = _limitercol.ContainsKey(nodeid);
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }

            return ret;
        }

        /// <summary>
        /// Returns the node's percentage, or -1 when neither a node limit nor an active global
        /// restriction applies. With globalRestriction 20, a node limit of 95 gives 75, and a node
        /// with no limiter or one still at -1 gives 80. Results below 0 become 0.
        /// </summary>
        public int NodeLimitation(int nodeid)
        {
            int limit = -1;
            _lock.AcquireReaderLock(300);
            try
            {
                if (_limitercol.ContainsKey(nodeid))
                {
                    limit = _limitercol[nodeid].PduLimit;
                }
                if (_enabled && _globalRestriction > 0)
                {
                    if (limit != -1)
                    {
                        limit -= _globalRestriction;
                    }
                    else
                    {
                        limit = 100 - _globalRestriction;
                    }

                    if (limit < 0)
                    {
                        limit = 0;
                    }
                }
            }
            finally
            {
                _lock.ReleaseReaderLock();
            }

            return limit;
        }

        public int GlobalLimitationMinimumFlows
        {
            get { return _globalMinimumFlows; }
        }

        /// <summary>
        /// Checks the database only when no limiter exists yet, and even then it only reports an
        /// over-limit node; it never creates limiters itself.
        /// </summary>
        public bool NeedLimitation
        {
            get
            {
                if (!_enabled)
                {
                    return false;
                }
                if (ExistLimitation)
                {
                    return true;
                }

                NetFlowDetailDAL netFlowDetailDal = new NetFlowDetailDAL();

                foreach (KeyValuePair<int, int> tablecount in netFlowDetailDal.GetDetailTablesCount)
                {
                    if (IsOverLimit(tablecount.Value))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Example: with allowance 5 and 4 retained increments the threshold is 9, so a count of 10
        /// is over and a count of 9 is not.
        /// </summary>
        private bool IsOverLimit(int detailTableCount)
        {
            return detailTableCount > (_allowance + ValteMex.Orion.NetFlow.Common.DAL.Settings.RetainUncompressedDataIn15MinuteIncrements);
        }

        /// <summary>
        /// Exceptions, including lock timeouts, are logged and end the pass early, so nodes not yet
        /// visited in this pass keep their previous state.
        /// </summary>
        public void RefreshBalance()
        {
            if (!_enabled)
            {
                return;
            }
            try
            {
                NetFlowDetailDAL netFlowDetailDal = new NetFlowDetailDAL();
                bool hasChanges = false;
                NetflowPDULimiter limiter;

                foreach (KeyValuePair<int, int> tablecount in netFlowDetailDal.GetDetailTablesCount)
                {
                    if (IsOverLimit(tablecount.Value))
                    {
                        limiter = null;
                        _lock.AcquireWriterLock(300);
                        try
                        {
                            hasChanges = false;
                            if (_limitercol.ContainsKey(tablecount.Key))
                            {
                                limiter = _limitercol[tablecount.Key];
                            }
                            // Growth of at most one table since the last step is ignored.
                            // Threshold 9: a count of 10 creates the limiter at -1, 11 changes
                            // nothing, and 12 steps it to 95. A later drop to 10 only lowers
                            // PreviousTablesCount, so the next growth is measured from 10.
                            if (limiter != null && tablecount.Value <= limiter.PreviousTablesCount + 1)
                            {
                                if (tablecount.Value < limiter.PreviousTablesCount)
                                {
                                    limiter.PreviousTablesCount = tablecount.Value;
                                }
                                // Leaving this iteration still runs the finally block, so the
                                // writer lock is released.
                                continue;
                            }
                            if (limiter == null)
                            {
                                // A new limiter starts at -1 with no step applied; the restriction
                                // begins at the next qualifying growth.
                                limiter = new NetflowPDULimiter();
                                _limitercol[tablecount.Key] = limiter;
                                hasChanges = true;
                            }
                            else if (limiter.AddLimit(_restrictionStep))
                            {
                                hasChanges = true;
                            }
                            // Recorded even when AddLimit returned false, so growth is always
                            // measured from the latest stepped count.
                            limiter.PreviousTablesCount = tablecount.Value;
                            // Logged only when a limiter was created or actually lowered, so a
                            // limiter already at 0 adds nothing more to the log.
                            if (hasChanges)
                            {
                                _log.InfoFormat("PDU Restriction enabled - node [{0}] - [{1}%] - DetailTableCount = {2}",
                                    tablecount.Key, limiter.PduLimit, limiter.PreviousTablesCount);
                            }
                        }
                        finally
                        {
                            _lock.ReleaseWriterLock();
                        }
                    }
                    else
                    {
                        // Falling to or below the threshold removes the limiter entirely, so a
                        // later overload starts again from -1.
                        RemoveLimitation(tablecount.Key);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("NetflowPDULimiterManagaer::RefreshBalance caused exception:", ex);
            }
        }

        private void RemoveLimitation(int nodeid)
        {
            _lock.AcquireWriterLock(300);
            try
            {
                if (_limitercol.ContainsKey(nodeid))
                {
                    _limitercol.Remove(nodeid);
                    _log.InfoFormat("PDU Restriction removed - node [{0}]", nodeid);
                }
            }
            finally
            {
                _lock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Reads the flag from the pduLimiter configuration section; a missing section or key, or a
        /// value that cannot be parsed, lands in the empty catch and gives true.
        /// </summary>
        private static bool Enabled
        {
            get
            {
                try
                {
                    var configHashTable = (Hashtable)System.Configuration.ConfigurationManager.GetSection("pduLimiter");
                    if (configHashTable.ContainsKey("enabled"))
                    {
                        return Boolean.Parse(configHashTable["enabled"].ToString());
                    }
                }
                catch
                {
                }
                return true;
            }
        }

        /// <summary>
        /// Same fallback pattern as Enabled with a default of 5; the constructor then replaces
        /// values under 2.
        /// </summary>
        private static int Allowance
        {
            get
            {
                try
                {
                    var configHashTable = (Hashtable)System.Configuration.ConfigurationManager.GetSection("pduLimiter");
                    if (configHashTable.ContainsKey("allowance"))
                    {
                        return Convert.ToInt32(configHashTable["allowance"]);
                    }
                }
                catch
                {
                }
                return 5;
            }
        }

        /// <summary>
        /// Defaults to 5 when the value is missing or unreadable; the constructor replaces negative
        /// values.
        /// </summary>
        private static int RestrictionStep
        {
            get
            {
                try
                {
                    var configHashTable = (Hashtable)System.Configuration.ConfigurationManager.GetSection("pduLimiter");
                    if (configHashTable.ContainsKey("restrictionStep"))
                    {
                        return Convert.ToInt32(configHashTable["restrictionStep"]);
                    }
                }
                catch
                {
                }
                return 5;
            }
        }

        /// <summary>
        /// Read through Settings.GetInt with a default of 0; only values above 0 lower the result
        /// of NodeLimitation, and only while the limiter is enabled.
        /// </summary>
        private static int GlobalRestriction
        {
            get
            {
                return ValteMex.Orion.NetFlow.Common.DAL.Settings.GetInt("pduLimiter", "globalRestriction", 0);
            }
        }

        /// <summary>
        /// Default 0; exposed through GlobalLimitationMinimumFlows and not used in any calculation
        /// in this class.
        /// </summary>
        private static int GlobalMinimumFlows
        {
            get
            {
                return ValteMex.Orion.NetFlow.Common.DAL.Settings.GetInt("pduLimiter", "globalMinFlows", 0);
            }
        }
    }
}
