using System;

namespace ValteMex.Netflow.Reporting {
    /// <summary>
    /// Represents data for an individual transport protocol.
    /// </summary>
    public class ProtocolReportRow : INetflowReportRow {

        #region Properties	
        int _protocolNumber;

        /// <summary>
        /// Get the protocol number
        /// </summary>
        public int ProtocolNumber {
            get { return _protocolNumber; }
        }

        string _protocolName;

        /// <summary>
        /// Get the protocol name
        /// </summary>
        public string ProtocolName {
            get { return _protocolName; }
        }
        #endregion      


        /// <summary>
        /// Indexer - built-in method for retrieving field values by name.  
        /// Calls GetValue() method.
        /// </summary>
        public object this[string name] {
            get {
                return GetValue(name);
            }
        }

        /// <summary>
        /// Get a value for a given field name
        /// </summary>
        /// <param name="Name">Can only be: "Name", "Protocol", "TotalBytes", or "TotalPackets"</param>
        /// <returns>Object corresponding to field name</returns>
        public object GetValue(string Name) {
            // Field names are matched without regard to case, and spaced and unspaced forms are
            // both accepted. A null name throws NullReferenceException.
            switch (Name.ToUpperInvariant()) {
                case "NAME":
                case "PROTOCOLNAME":
                case "PROTOCOL NAME":
                    return _protocolName;
                case "PROTOCOL":
                case "PROTOCOLNUMBER":
                case "PROTOCOL NUMBER":                   
                    // The protocol number is returned boxed as an int.
                    return _protocolNumber; 
                case "TOTAL BYTES":
                case "TOTALBYTES":
                    return _totalBytes;
                case "TOTAL PACKETS":
                case "TOTALPACKETS":
                    return _totalPackets;
                default:
                    // An unknown field name returns an empty string rather than throwing, so a
                    // misspelled name fails quietly.
                    return String.Empty;
            }
        }

        #region Constructors	

        /// <summary>
        /// Constructed by TopProtocolsReport.LoadFromDataReader when it builds the report.
        /// </summary>
        public ProtocolReportRow(int protocol, string protocolName, long totalBytes, long totalPackets) {
            _protocolNumber = protocol;
            _protocolName = protocolName;
            _totalPackets = totalPackets;
            _totalBytes = totalBytes;
        }

        #endregion

        #region Public Properties
        long _totalBytes;

        /// <summary>
        /// Total bytes.
        /// </summary>
        public long TotalBytes {
            get { return _totalBytes; }
        }

        long _totalPackets;

        /// <summary>
        /// Total number of packets.
        /// </summary>
        public long TotalPackets {
            get { return _totalPackets; }
        }
        #endregion
    }
}
