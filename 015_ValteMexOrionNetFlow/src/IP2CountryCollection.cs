/*
 * Maps a numeric IP sort value to the IP2Country range that contains it. Refresh reads every range
 * from a reader into a dictionary keyed by range start, then copies those keys into a list that
 * GetCountry binary searches to pick a candidate range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.Orion.NetFlow
{
    internal class IP2CountryCollection : IIP2CountryCollection
    {
        private readonly List<double> _ip2CList = new List<double>(MaxIPAddress);
        private readonly Dictionary<double, IP2Country> _ip2CountryCacheList = new Dictionary<double, IP2Country>(MaxIPAddress);
        private static readonly Log _log = new Log();
        private const int MaxIPAddress = 38618;            

        public IP2CountryCollection(IIP2CountryReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            Refresh(reader);
        }
            
        public void Refresh(IIP2CountryReader reader)
        {
            using (_log.Block())
            {
                if (reader == null) throw new ArgumentNullException("reader");
                                     
                // A reload replaces all earlier ranges. Add throws if two ranges share a start
                // value, which stops the refresh partway.
                _ip2CountryCacheList.Clear();

                IP2Country ip2Country;
                while ((ip2Country = reader.ReadCountry()) != null)
                    _ip2CountryCacheList.Add(ip2Country.IPAddressSortStart, ip2Country);

                _ip2CList.Clear();
                _ip2CList.AddRange(_ip2CountryCacheList.Keys);
                _ip2CList.TrimExcess();

                _log.DebugFormat("IP2Country links={0}", _ip2CList.Count);
            }
        }

        public IP2Country GetCountry(double ipAddressSort)
        {
            var index = _ip2CList.BinarySearch(ipAddressSort);
            if (index >= 0)
            {                
                var key = _ip2CList[index];
                return _ip2CountryCacheList[key];
            }

            // With no exact start match, the complement is the insertion point, and one less is
            // the nearest start below. With starts 10 and 20 and query 15, ~1 gives 1, then 0 (key
            // 10), which matches only if its end is at least 15. A query below every start gives
            // -1 and returns Empty.
            index = ~index;
            index = index - 1;            
            if (index >= 0 && index <= _ip2CList.Count)
            {
                var key = _ip2CList[index];

                if (ipAddressSort >= _ip2CountryCacheList[key].IPAddressSortStart
                        && ipAddressSort <= _ip2CountryCacheList[key].IPAddressSortEnd)                        
                    return _ip2CountryCacheList[key];
            }

            return IP2Country.Empty;
        }
    }
}
