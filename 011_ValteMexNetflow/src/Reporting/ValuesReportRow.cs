/*
 * Keeps a row's named values, with case ignored, alongside its byte and packet totals.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>A report row read by column name (case ignored); unknown names give an empty string.</summary>
    public class ValuesReportRow : INetflowReportRow
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ValuesReportRow(long totalBytes, long totalPackets, params KeyValuePair<string, object>[] values)
        {
            foreach (KeyValuePair<string, object> value in values)
                _values[value.Key] = value.Value;
            // Totals are written last, so a value passed under TotalBytes or TotalPackets, in any
            // case, is replaced.
            _values["TotalBytes"] = TotalBytes = totalBytes;
            _values["TotalPackets"] = TotalPackets = totalPackets;
        }

        public long TotalBytes { get; private set; }
        public long TotalPackets { get; private set; }

        public object this[string name] { get { return GetValue(name); } }

        public object GetValue(string name)
        {
            object value;
            // Spaces are removed first, so "Total Bytes" finds TotalBytes. An unknown name gives
            // an empty string, and a null name throws.
            return _values.TryGetValue(name.Replace(" ", string.Empty), out value) ? value : string.Empty;
        }
    }
}
