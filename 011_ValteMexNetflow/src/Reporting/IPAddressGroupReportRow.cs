/*
 * Holds one IP address group's id, name, byte total and packet total, fixed at construction, and
 * returns them either through properties or by column name through GetValue and the string
 * indexer.
 */
using System;

namespace ValteMex.Netflow.Reporting
{
    public class IPAddressGroupReportRow : INetflowReportRow
    {
        private readonly long _groupID;
        private readonly string _groupName;
        private readonly long _totalBytes;
        private readonly long _totalPackets;

        public long GroupID
        {
            get { return _groupID; }
        }

        public string GroupName
        {
            get { return _groupName; }
        }

        public IPAddressGroupReportRow(long groupID, string groupName, long totalBytes, long totalPackets)
        {
            _groupID = groupID;
            _groupName = groupName;
            _totalBytes = totalBytes;
            _totalPackets = totalPackets;
        }

        /// <summary>
        /// This indexer returns values based on Name (the 'friendly' name or the
        /// physical column name, case-insensitive) in the row being returned.
        /// </summary>
        public object this[string name]
        {
            get { return GetValue(name); }
        }

        /// <summary>
        /// The name is lower-cased with the invariant culture, so "TotalBytes" and "total bytes"
        /// both match. Any unmatched name returns string.Empty rather than null, and a null name
        /// throws before the switch.
        /// </summary>
        public object GetValue(string Name)
        {
            switch (Name.ToLowerInvariant())
            {
                case "name":
                case "groupname":
                case "group name":
                case "ipaddressgroup name":
                case "ipaddressgroupname":
                case "ip address group name":
                    return _groupName;
                case "id":
                case "groupid":
                case "ipaddressgroupid":
                    // The id comes back as a boxed long, not an int.
                    return _groupID;
                case "total bytes":
                case "totalbytes":
                    return _totalBytes;
                case "total packets":
                case "totalpackets":
                    return _totalPackets;
                default:
                    return string.Empty;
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
