namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A range of sortable addresses and the country it belongs to; Empty stands for no country.
    /// </summary>
    internal class IP2Country
    {
        public static readonly IP2Country Empty = new IP2Country(0, 0, string.Empty, string.Empty);

        public IP2Country(double ipAddressSortStart, double ipAddressSortEnd, string countryCode, string country)
        {
            IPAddressSortStart = ipAddressSortStart;
            IPAddressSortEnd = ipAddressSortEnd;
            CountryCode = countryCode;
            Country = country;
        }

        public double IPAddressSortStart { get; private set; }
        public double IPAddressSortEnd { get; private set; }
        public string CountryCode { get; private set; }
        public string Country { get; private set; }
    }
}
