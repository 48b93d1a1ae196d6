/*
 * Wraps a SQL query already started with BeginExecuteReader, holding its connection, command and
 * pending IAsyncResult until a caller collects the rows. GetData waits in EndExecuteReader and
 * passes the reader to ReportingDALBase.Load with the period and progressive flag from the
 * context. It then disposes the connection and command. Cancel stops the command and disposes in
 * the same way. After either, GetData and every IAsyncResult member except IsCompleted throw
 * InvalidOperationException. Subclasses only choose which ReportingDS tables receive the top rows
 * and the detail rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Netflow.Reporting.ReportingDAL;

namespace ValteMex.Netflow.Reporting {
    public abstract class AsyncNTABase : IAsyncNTAResult {
        private static readonly Log myLog = new Log();
        private SqlConnection _conn;
        private SqlCommand _cmd;
        private IAsyncResult _result;
        /// <summary>
        /// Set only by Cancel, after disposal. ThrowStateException tests it before _disposed, so a
        /// cancelled result reports cancellation rather than plain disposal.
        /// </summary>
        private bool _cancelled;
        private bool _disposed;
        private IAsyncNTAContext _context;

        internal AsyncNTABase(SqlConnection connection, SqlCommand command, IAsyncResult result) {
            if (result == null)
                throw new ArgumentNullException("result");

            if (connection == null)
                throw new ArgumentNullException("connection");

            if (command == null)
                throw new ArgumentNullException("command");

            _conn = connection;
            _cmd = command;
            _result = result;
            // Without a caller-supplied context, loads get the period and progressive values of an
            // AsyncNTAContext built from null.
            _context = new AsyncNTAContext(null);
        }

        internal AsyncNTABase(SqlConnection connection, SqlCommand command, IAsyncResult result, IAsyncNTAContext context)
        { 
            if (result == null) 
            { 
                throw new ArgumentNullException("result"); 
            } 
            
            if (connection == null) 
            { 
                throw new ArgumentNullException("connection"); 
            } 
            
            if (command == null) 
            { 
                throw new ArgumentNullException("command"); 
            } 
            
            if (context == null) 
            { 
                throw new ArgumentNullException("context"); 
            } 

            _conn = connection; 
            _cmd = command; 
            _result = result; 
            _context = context;
        } 

        private AsyncNTABase() {
        }

        /// <summary>
        /// Runs only if DoDispose never ran, because DoDispose suppresses finalization; it then
        /// cancels the pending command and releases the connection and command.
        /// </summary>
        ~AsyncNTABase() {
            Cancel();
            Dispose();
        }

        public ReportingDS GetData() {
            return GetData(string.Empty);
        }

        /// <summary>
        /// Works once only: the state check throws after an earlier GetData, Cancel or Dispose.
        /// EndExecuteReader waits for the query to finish, and the reader is closed before
        /// disposal.
        /// </summary>
        public ReportingDS GetData(string resourceName) {
            ThrowStateException("Cannot get data");
            ReportingDS ds = new ReportingDS();

            using (SqlDataReader reader = _cmd.EndExecuteReader(_result))
                Load(reader, ds, resourceName);

            // Releases the connection once the rows are in the DataSet. If Load throws, this line
            // is skipped, and release is left to Dispose, Cancel or the finalizer.
            Dispose();
            return ds;
        }

        /// <summary>
        /// Like the overload above, but also appends the first column of each loaded top row to
        /// ids. In the HostsDAL queries that column is IPSort, and such a list can go to
        /// BeginGetReport to limit later detail queries to those hosts.
        /// </summary>
        public ReportingDS GetData(string resourceName, System.Collections.ArrayList ids) {
            ThrowStateException("Cannot get data");
            ReportingDS ds = new ReportingDS();

            using (SqlDataReader reader = _cmd.EndExecuteReader(_result))
                Load(reader, ds, resourceName, ids);

            Dispose();
            return ds;
        }

        /// <summary>
        /// A second call returns at once. A failure to cancel is only logged at debug level, and
        /// the connection and command are disposed either way before the flag is set.
        /// </summary>
        public void Cancel() {
            if (_cancelled)
                return;
            try {
                _cmd.Cancel();
            }
            catch (Exception e) {
                myLog.Debug("Exception cancelling pending SqlCommand request.", e);
            }

            DoDispose();

            _cancelled = true;
        }

        public bool IsCancelled { get { return _cancelled; } }

        public bool IsDisposed { get { return _disposed; } }

        public bool IsProgressive { get { return _context.Progressive; } }

        public TimePeriod Period { get { return _context.Period; } }

        #region IAsyncResult Members

        // Not FxCop friendly members below -->
        public object AsyncState {
            get {
                ThrowStateException("Cannot obtain AsyncState");
                return _result.AsyncState;
            }
        }

        public WaitHandle AsyncWaitHandle {
            get {
                ThrowStateException("Cannot obtain AsyncWaitHandle");
                return _result.AsyncWaitHandle;
            }
        }

        public bool CompletedSynchronously {
            get {
                ThrowStateException("CompletedSynchronously undefined");
                return _result.CompletedSynchronously;
            }
        }

        /// <summary>
        /// Never throws: a disposed result reports completion without consulting the underlying
        /// IAsyncResult.
        /// </summary>
        public bool IsCompleted { get { return _disposed || _result.IsCompleted; } }
        // <-- Not FxCop friendly members above

        #endregion

        #region IDisposable
        public void Dispose() {
            DoDispose();
        }
        #endregion

        #region private methods
        abstract protected DataTable GetTopTable(ReportingDS ds);
        abstract protected DataTable GetDetailTable(ReportingDS ds);

        private void ThrowStateException(string message) {
            if (IsCancelled)
                throw new InvalidOperationException(String.Format("{0}; IAsyncNTAResult operation has been cancelled.", message));

            if (_disposed)
                throw new InvalidOperationException(String.Format("{0}; IAsyncNTAResult has been disposed.", message));
        }

        /// <summary>
        /// The nested using blocks dispose the command and then the connection. An
        /// InvalidOperationException from either is ignored, so the flag is still set and
        /// finalization suppressed.
        /// </summary>
        private void DoDispose() {
            if (_disposed)
                return;

            try {
                using (_conn)
                using (_cmd)
                { }
            }
            catch (InvalidOperationException)
            { }
            _disposed = true;
            GC.SuppressFinalize(this);
        }

        protected virtual void Load(SqlDataReader reader, ReportingDS dataSet, string resourceName) {
            ReportingDALBase.Load(reader, GetTopTable(dataSet), GetDetailTable(dataSet), _context.Period, resourceName, _context.Progressive);
        }

        protected virtual void Load(SqlDataReader reader, ReportingDS dataSet, string resourceName, System.Collections.ArrayList ids) {
            DataTable topTable = GetTopTable(dataSet);
            ReportingDALBase.Load(reader, topTable, GetDetailTable(dataSet), _context.Period, resourceName, _context.Progressive);

            foreach (DataRow row in topTable.Rows) {
                ids.Add(row[0]);
            }

        }
        #endregion
    }
}
