using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Netflow.Common;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// Monitors a SQL query for changes in the rows returned. A row is considered 'changed' if any value 
    /// in any column changes. Internally, the row values are converted to strings then compared by generating
    /// a hashcode for the row. 
    /// 
    /// Two types of changes can be determined:
    /// 1) When a new row is added or if a row is removed
    /// 2) When an existing row has an invididual value change. 
    /// 
    /// Rows are identified by the value in the column given by KeyColumnIndex.
    /// </summary>
    internal class QueryChangeNotifier
    {
        private static readonly Log Log = new Log();
        private string sqlQuery;
        private int keyColumnIndex;
        private TimeSpan pollingInterval;
        private bool fireEventsAsynchronously;
        private bool stopFlag;
        private Thread thread;
        private ManualResetEvent stopEvent = new ManualResetEvent(false);
        private IQueryChangeDataProvider dataProvider;

        /// <summary>
        /// Fires when data returned from the query changes
        /// </summary>
        public event EventHandler<QueryChangedEventArgs> OnQueryChanged;

        /// <summary>
        /// Constructor that takes a data class that can provide the data to do change detection against. 
        /// Data returned from the IQueryChangeDataProvider abstraction is used to do change detection.
        /// </summary>
        /// <param name="dataProvider"></param>
        public QueryChangeNotifier(IQueryChangeDataProvider dataProvider)
        {
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");

            this.dataProvider = dataProvider;

            PollingInterval = TimeSpan.FromSeconds(30);
            FireEventsAsynchronously = false;
        }

        /// <summary>
        /// Constructor that uses the default data provider.
        /// </summary>
        public QueryChangeNotifier()
            : this(new DefaultQueryChangeDataProvider())
        {
        }

        /// <summary>
        /// The SQL query to detect changes against (Required)
        /// </summary>
        public string SqlQuery
        {
            get { return sqlQuery;}
            set {sqlQuery = value;}
        }

        /// <summary>
        /// The interval between checks of the query. Default is once per 30 seconds.
        /// </summary>
        public TimeSpan PollingInterval
        {
            get { return pollingInterval;}
            set { pollingInterval = value;}
        }

        /// <summary>
        /// The index of a column that represents a unique key.
        /// Rows are matched between checks by the value in this column.
        /// </summary>
        public int KeyColumnIndex
        {
            get { return keyColumnIndex;}
            set { keyColumnIndex = value;}
        }

        /// <summary>
        /// Whether change events are fired on thread pool threads instead of the polling thread.
        /// </summary>
        public bool FireEventsAsynchronously
        {
            get { return fireEventsAsynchronously; }
            set { fireEventsAsynchronously = value; }
        }

        /// <summary>
        /// Starts the threaded polling process
        /// </summary>
        public void Start()
        {
            if (String.IsNullOrEmpty(SqlQuery))
                throw new InvalidOperationException("SqlQuery can not be blank");

            if (thread == null)
            {
                thread = new Thread(ThreadProc);
                LocaleHelper.UseUICultureFromConfiguration(thread);
                thread.Name = "QueryChangeNotifier";
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Stops the threaded polling process
        /// </summary>
        public void Stop()
        {
            if (thread != null)
            {
                stopFlag = true;
                stopEvent.Set();
                thread.Join();
                thread = null;
            }
        }

        /// <summary>
        /// If the polling process is running. Forces the polling process that watches the database to perform a check now.
        /// This method can be useful if data changes in response to user interaction. 
        /// </summary>
        public void QueryNow()
        {
            if (thread != null)
            {
                stopEvent.Set();
            }
        }

        private void ThreadProc()
        {
            // Maps each row key to the hash of that row's values from the previous poll; it starts
            // empty, so every row of the first poll is reported as changed.
            var results = new Dictionary<string, int>();
            while (true)
            {
                Log.Debug("Checking database for query changes");
                var changedKeys = new List<string>();
                var deletedKeys = new List<string>();

                // Every key seen last time is assumed deleted until the current poll returns it
                // again; whatever is left after the read loop was dropped by the query.
                foreach (var pair in results)
                    deletedKeys.Add(pair.Key);

                try
                {
                using (var reader = dataProvider.GetDataReader(sqlQuery))
                {
                    while (reader.Read())
                    {
                        // Both the flag and the event are required, because QueryNow also sets the
                        // event; a QueryNow alone must not abort a poll that is in progress.
                        if (stopFlag && stopEvent.WaitOne(0, false))
                        {
                            Log.Info("Got Stop Event during processing. Exiting.");
                            return;
                        }

                        // Keys are compared as strings, so two rows whose key columns format to
                        // the same text count as one row, and the later row overwrites the earlier
                        // one in the same poll.
                        var key = reader.GetValue(KeyColumnIndex).ToString();
                        var hashcode = GenerateRowHash(reader);
                        deletedKeys.Remove(key);

                        if (!results.ContainsKey(key))
                        {
                            changedKeys.Add(key);
                            results[key] = hashcode;
                        }
                        else if (results[key] != hashcode)
                        {
                            changedKeys.Add(key);
                            results[key] = hashcode;
                        }
                    }
                }
                }
                catch (Exception ex)
                {
                    // An incomplete read cannot show which rows are gone, so no deletions are reported.
                    Log.Info("Checking database for query changes failed: " + ex);
                    deletedKeys.Clear();
                }

                // Deleted keys are removed only after the whole result set is read; that way a key
                // that reappears later in the reader is still kept.
                foreach (var key in deletedKeys)
                    results.Remove(key);

                // Nothing is fired when the poll changed nothing, so subscribers never get an
                // event with both lists empty.
                if (changedKeys.Count > 0 || deletedKeys.Count > 0)
                    FireQueryChangeEvent(changedKeys, deletedKeys);

                // The wait returns early when Stop or QueryNow sets the event. Reset clears it so
                // the next wait again lasts the full polling interval.
                if (stopEvent.WaitOne(pollingInterval, false))
                {
                    if (stopFlag)
                    {
                        Log.Info("Got Stop Event. Exiting.");
                        return;
                    }
                    // Reached only through QueryNow. The event is manual-reset, so without this
                    // every later wait would return at once and polling would spin.
                    stopEvent.Reset();
                    Log.Debug("Got stop waiting event. Querying now.");
                }
            }
        }

        private void FireQueryChangeEvent(List<string> changedKeys, List<string> deletedKeys)
        {
            if (FireEventsAsynchronously)
                AsyncHelper.FireAsync(OnQueryChanged, this, new QueryChangedEventArgs(changedKeys, deletedKeys));
            else if (OnQueryChanged != null)
                OnQueryChanged.Invoke(this, new QueryChangedEventArgs(changedKeys, deletedKeys));
        }

        private static int GenerateRowHash(IDataReader reader)
        {
            var sb = new StringBuilder(reader.FieldCount * 20); 

            var values = new object[reader.FieldCount];
            reader.GetValues(values);

            foreach (var value in values)
            {
                // A DBNull value gives its own string form, so a change between NULL and a value
                // whose text matches that form is not seen.
                sb.Append(value.ToString());
                sb.Append("~");
            }

            return sb.ToString().GetHashCode();           
        }

    }
}
