/*
 * Pairs an IP address with an optional host name and renders them through a text template that
 * holds [Host] and [IPAddress] placeholders.
 */
using System;

namespace ValteMex.Netflow.Web.DNS
{
    class DnsResult : IDnsResult
    {
        public DnsResult(string ip)
            : this(ip, null)
        { }

        public DnsResult(string ip, string host)
        {
            // Only construction rejects a null or empty address; the public setters accept any
            // value later.
            if (string.IsNullOrEmpty(ip))
            {
                throw new ArgumentNullException("ip");
            }

            IPAddress = ip;
            Host = host;
        }

        public string IPAddress { get; set; }

        public string Host { get; set; }

        public override string ToString()
        {
            return ToString("[Host] ([IPAddress])");
        }

        public string ToString(string format)
        {
            // The format is checked before the host test, so an empty format throws even when the
            // bare address would have been returned.
            if (string.IsNullOrEmpty(format))
            {
                throw new ArgumentNullException("format");
            }

            // With Host "srv" the default template gives "srv (" plus the address plus ")"; an
            // empty host, or one equal to the address, yields the bare address and ignores the
            // template.
            if (string.IsNullOrEmpty(Host) || Host.Equals(IPAddress))
            {
                return IPAddress;
            }

            string value = format;

            value = value.Replace("[IPAddress]", IPAddress);
            value = value.Replace("[Host]", Host);

            return value;
        }
    }
}
