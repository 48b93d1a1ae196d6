using System;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// Stands in for the job engine in post mortem analysis: while listening, it raises the
    /// results kept by the serializer, one file each poll interval, from the first file again
    /// after the last.
    /// </summary>
    internal class PollJobResultsReplayer : ISnmpJobResultsListener
    {
        private static readonly Log Log = new Log();

        private readonly ISnmpJobResultsFileSerializer _serializer;
        private readonly TimeSpan _interval;
        private Timer _timer;
        private int _next;

        public event Action<Guid, DateTime, SnmpJobResults> SnmpJobResultsReceived;
        public event Action<Guid, DateTime> SnmpJobCanceled;
        public event Action<Guid, DateTime, string> SnmpJobFailed;

        public PollJobResultsReplayer(ISnmpJobResultsFileSerializer serializer, TimeSpan interval)
        {
            _serializer = serializer;
            _interval = interval;
        }

        public void StartListening()
        {
            if (_timer != null)
                throw new InvalidOperationException("Already listening.");
            _timer = new Timer(state => ReplayNext(), null, TimeSpan.Zero, _interval);
        }

        public void StopListening()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        public string GetEndpointAddress()
        {
            return string.Empty;
        }

        /// <summary>Raises the next kept result; false when there is none to raise.</summary>
        internal bool ReplayNext()
        {
            string[] files = _serializer.GetFileList();
            if (files.Length == 0)
                return false;
            string file = files[_next++ % files.Length];
            SnmpJobResults results;
            Guid jobGuid;
            if (!_serializer.Deserialize(file, out results, out jobGuid))
            {
                Log.WarnFormat("CBQoS replay: {0} holds no job results.", file);
                return false;
            }
            var handler = SnmpJobResultsReceived;
            if (handler != null)
                handler(jobGuid, DateTime.Now, results);
            return true;
        }

        public void Dispose()
        {
            StopListening();
        }
    }
}
