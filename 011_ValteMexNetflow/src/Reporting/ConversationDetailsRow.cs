/*
 * Builds one read-only report row from the current record of an IDataReader, copying each column
 * into a field and converting the numeric columns to long. Hostnames for both ends are looked up
 * once, at construction, by parsing the IP sort strings as long and passing them to
 * ReportingDAL.HostsDAL.GetHostname. Afterwards, values are read by column name through GetValue
 * or the indexer, which map names and aliases onto the stored fields.
 */
using System;
using System.Data;

namespace ValteMex.Netflow.Reporting
{
    public class ConversationDetailsRow : INetflowReportRow
    {
        readonly long _totalBytes;
        readonly long _totalPackets;
        readonly string _sourceIPSort;
        readonly string _destIPSort;
        readonly string _sourceHostname;
        readonly string _destHostname;
        readonly long _sourcePort;
        readonly long _destPort;
        readonly string _sourceAppID;
        readonly string _destAppID;
        readonly string _sourcePortName;
        readonly string _destPortName;
        readonly string _protocolName;
        readonly long _protocol;
        readonly DateTime _dateTime;
        readonly string _deleted;

        /// <summary>
        /// The reader must already be on a row. A DBNull in a column read with Convert.ToInt64 or
        /// Convert.ToDateTime throws InvalidCastException, while string columns turn DBNull into an
        /// empty string.
        /// </summary>
        public ConversationDetailsRow(IDataReader reader)
        {
            _totalBytes = Convert.ToInt64(reader["TotalBytes"]);
            _totalPackets = Convert.ToInt64(reader["TotalPackets"]);
            _sourceIPSort = reader["SourceIPSort"].ToString();
            _destIPSort = reader["DestIPSort"].ToString();
            _protocol = Convert.ToInt64(reader["Protocol"]);
            _protocolName = reader["ProtocolName"].ToString();
            _sourcePortName = reader["SourcePortName"].ToString();
            _destPortName = reader["DestPortName"].ToString();
            _sourcePort = Convert.ToInt64(reader["SourcePort"]);
            _destPort = Convert.ToInt64(reader["DestPort"]);
            _sourceAppID = reader["SourceAppID"].ToString();
            _destAppID = reader["DestAppID"].ToString();
            // These lines must follow the assignments of _sourceIPSort and _destIPSort.
            // Int64.Parse throws FormatException if a sort value is empty or not integer text.
            _sourceHostname = ReportingDAL.HostsDAL.GetHostname(Int64.Parse(_sourceIPSort));
            _destHostname = ReportingDAL.HostsDAL.GetHostname(Int64.Parse(_destIPSort));
            _dateTime = Convert.ToDateTime(reader["DateTime"]);
            _deleted = reader["Deleted"].ToString();
        }

        public object GetValue(string Name)
        {
            // Lowercasing makes the lookup case-insensitive, so "SourceIP" and "sourceip" both
            // reach the sourceip case. A null name throws NullReferenceException.
            switch (Name.ToLowerInvariant())
            {
                case "sourceipsort":
                    return _sourceIPSort;
                case "destipsort":
                    return _destIPSort;
                // The address text is not stored; it is rebuilt from the sort string by
                // Utils.IPFromIPSort on every call.
                case "sourceip":
                case "sourceipaddress":
                    return Utils.IPFromIPSort(_sourceIPSort);
                case "destip":
                case "destipaddress":
                    return Utils.IPFromIPSort(_destIPSort);
                case "sourcehostname":
                    return _sourceHostname;
                case "desthostname":
                    return _destHostname;
                case "protocolname":
                    return _protocolName;
                case "protocol":
                case "protocolid":
                case "protocolnumber":
                    return _protocol;
                case "sourceportname":
                    return _sourcePortName;
                case "destportname":
                    return _destPortName;
                case "sourceport":
                    return _sourcePort;
                case "destport":
                    return _destPort;
                case "sourceappid":
                    return _sourceAppID;
                case "destappid":
                    return _destAppID;
                case "totalbytes":
                    return TotalBytes;
                case "totalpackets":
                    return TotalPackets;
                case "datetime":
                    return _dateTime;
                case "deleted":
                    return _deleted;

                // Unknown names return an empty string instead of throwing, so a misspelled column
                // comes back blank.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The indexer passes straight to GetValue, so row["DestPort"] and GetValue("destport")
        /// return the same value.
        /// </summary>
        public object this[string name]
        {
            get
            {
                return GetValue(name);
            }
        }

        public long TotalBytes
        {
            get { return _totalBytes; }
        }

        public long TotalPackets
        {
            get { return _totalPackets; }
        }
    }
}
