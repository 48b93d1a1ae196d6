using System;


using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting {
	/// <summary>
	/// Represents data for an individual listening port.
	/// </summary>
	public class ApplicationReportRow : INetflowReportRow {

        #region Properties
		Int32 _port;

		/// <summary>
        /// Get the port number
		/// </summary>
        public Int32 Port { get { return _port; } }

        string _appName;

		/// <summary>
        /// Get the name of the application
		/// </summary>
        public string Name { get { return _appName; } }
        #endregion

        #region Constructors
		/// <summary>
        /// Constructed by TopApplicationsReport.LoadFromDataReader when it builds the report.
		/// </summary>
        public ApplicationReportRow(Int32 port, long totalBytes, long totalPackets) {
			_port = port;
            _totalPackets = totalPackets;
            _totalBytes = totalBytes;
			// The name comes from LookupApplicationName, not from the ServiceName column the query
			// selects.
			_appName = LookupFunctionsDAL.LookupApplicationName (port, true);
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
        /// <param name="Name">Can only be: "Name", "Port", "TotalBytes", or "TotalPackets"</param>
        /// <returns>Object corresponding to field name</returns>
        public object GetValue(string Name) {
            // Matching ignores case. A null name throws NullReferenceException, and an unknown
            // name returns an empty string.
            switch (Name.ToUpperInvariant()) {
                case "NAME":
                case "APPNAME":
                case "APPLICATIONNAME":
                case "APPLICATION NAME":
                case "SERVICENAME":
                case "SERVICE NAME":
                    return _appName;
                // The port is returned boxed as an Int32.
                case "PORT":
                case "PORTNUMBER":
                    return _port;
                case "TOTAL BYTES":
                case "TOTALBYTES":
                    return _totalBytes;
                case "TOTAL PACKETS":
                case "TOTALPACKETS":
                    return _totalPackets;
                default:
                    return String.Empty;
            }
        }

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
