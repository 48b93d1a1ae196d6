/*
 * Holds one immutable conversation report row: an IP sort key, hostname, country code, country
 * name, and byte and packet totals. The row can be read through typed properties or through a
 * case-insensitive name lookup. The string properties all go through the indexer and GetValue, so
 * aliases and the derived IP address are resolved in one place. The two totals read their fields
 * directly.
 */
using System;
using System.Net;
using System.Net.Sockets;
using NetFlow;

namespace ValteMex.Netflow.Reporting
{
    public class ConversationReportRow : INetflowReportRow
    {
        public ConversationReportRow(string ipsort, string hostname, string countryCode,
                string country, long totalBytes, long totalPackets)
        {
            this._ipsort = ipsort;
            this._hostname = hostname;
            this._countryCode = countryCode;
            this._country = country;
            this._totalBytes = totalBytes;
            this._totalPackets = totalPackets;
        }

        public string IPSort
        {
            get { return (string)this["IPSort"]; }
        }

        public string Hostname
        {
            get { return (string)this["Hostname"]; }
        }

        public string CountryCode
        {
            get { return (string)this["CountryCode"]; }
        }

        public string Country
        {
            get { return (string)this["Country"]; }
        }

        public string IPAddress
        {
            get { return (string)this["IPAddress"]; }
        }

        public object this[string name]
        {
            get { return GetValue(name); }
        }

        public object GetValue(string Name)
        {
            // Keys are lowered with the invariant culture, so "IPAddress", "ipaddress" and
            // "IP_ADDRESS" reach the same case, and several aliases share one branch.
            switch (Name.ToLowerInvariant())
            {
            case "name":
            case "hostname":
                return this._hostname;                
            case "ip":
            case "ipaddress":
            case "ip_address":
                // The address is not stored; it is recomputed from the sort key through
                // Utils.IPFromIPSort on every read.
                return Utils.IPFromIPSort(this._ipsort);
            case "ipsort":
            case "ipaddresssort":
                return this._ipsort;
            case "countrycode":
                return this._countryCode;
            case "country":
                return this._country;
            case "totalbytes":
                return this._totalBytes;
            case "totalpackets":
                return this._totalPackets;
            default:
                // An unknown name yields an empty string rather than null or an exception, so a
                // misspelled key reads as blank.
                return String.Empty;

            }
        }        
        public long TotalBytes
        {
            get { return this._totalBytes; }
        }

        public long TotalPackets
        {
            get { return this._totalPackets; }
        }
        private readonly long _totalBytes;
        private readonly long _totalPackets;
        private readonly string _ipsort;
        private readonly string _hostname;
        private readonly string _countryCode;
        private readonly string _country;
    }
}
