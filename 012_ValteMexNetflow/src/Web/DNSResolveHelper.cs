/*
 * Resolves host names and IPv4 addresses through native Windows calls. GetIPv4HostEntry is the
 * entry point. A literal IPv4 address is reverse-resolved either with Winsock gethostbyaddr, when
 * useNetBios is set, or with a DnsQuery PTR lookup through ReverseLookup. Any other string is
 * forward-resolved with gethostbyname. When a lookup finds nothing, the address text becomes the
 * host name; the private structs and enums mirror the native layouts and constants these calls
 * use.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace ValteMex.Netflow.Web
{
    public class DNSResolveHelper
    {
        [DllImport("ws2_32.dll", EntryPoint = "gethostbyaddr", SetLastError = true)]
        internal static extern IntPtr gethostbyaddr([In] ref int addr, [In] int len, [In] ProtocolFamily type);

        [DllImport("ws2_32.dll", EntryPoint = "gethostbyname", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern IntPtr gethostbyname([In] string host);

        [DllImport("ws2_32.dll", EntryPoint = "getnameinfo", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern SocketError getnameinfo([In] byte[] sa,
                                                        [In] int salen,
                                                        [In][Out] StringBuilder host,
                                                        [In] int hostlen,
                                                        [In][Out] StringBuilder serv,
                                                        [In] int servlen,
                                                        [In] int flags);

        [DllImport("dnsapi", EntryPoint = "DnsQuery_W", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int DnsQuery(
            [MarshalAs(UnmanagedType.VBByRefStr)]ref string pszName,
            QueryTypes wType,
            QueryOptions options,
            int aipServers,
            ref IntPtr ppQueryResults,
            int pReserved);

        [DllImport("dnsapi", EntryPoint = "DnsRecordListFree", CharSet = CharSet.Auto, SetLastError = true)]
        static extern void DnsRecordListFree(IntPtr pRecordList, DNS_FREE_TYPE FreeType);

        public static System.Net.IPHostEntry GetIPv4HostEntry(string hostNameOrAddress, bool useNetBios)
        {
            if (hostNameOrAddress == null)
            {
                throw new ArgumentNullException("hostNameOrAddress");
            }

            IPAddress address;
            if (IPAddress.TryParse(hostNameOrAddress, out address))
            {
                if (address.Equals(IPAddress.Any) || address.AddressFamily == AddressFamily.InterNetworkV6)
                    throw new ArgumentException("Invalid IP Address");

                if (useNetBios)
                {
                    return DNSResolveHelper.InternalGetHostByAddress(address);
                }
                else
                {
                    IPHostEntry hostEntry = new IPHostEntry();
                    // ReverseLookup returns an empty string when no PTR record is found, and the
                    // address text is then used as the host name; Aliases and AddressList are
                    // filled directly.
                    hostEntry.HostName = DNSResolveHelper.ReverseLookup(address);
                    if (string.IsNullOrEmpty(hostEntry.HostName))
                        hostEntry.HostName = address.ToString();
                    hostEntry.Aliases = new string[] { };
                    hostEntry.AddressList = new IPAddress[] { address };
                    return hostEntry;
                }
            }

            // Any input that does not parse as an IP address is treated as a host name.
            return DNSResolveHelper.InternalGetHostByName(hostNameOrAddress);
        }

        /// <summary>
        /// Rejects names over 126 characters, then calls gethostbyname; a non-null result is
        /// converted by NativeToHostEntry.
        /// </summary>
        private static IPHostEntry InternalGetHostByName(string hostName)
        {
            // compatible to managed solution
            if (hostName.Length > 126)
            {
                throw new ArgumentOutOfRangeException("String hostname too long");
            }

            IPHostEntry hostEntry;
            IntPtr ptr = DNSResolveHelper.gethostbyname(hostName);
            if (ptr == IntPtr.Zero)
            {
                // fallback: no DNS entries found, set HostName to the IP address
                IPAddress address;
                if (IPAddress.TryParse(hostName, out address))
                {
                    hostEntry = new IPHostEntry();
                    hostEntry.HostName = address.ToString();
                    hostEntry.Aliases = new string[] { };
                    hostEntry.AddressList = new IPAddress[] { address };
                    return hostEntry;
                }
                else
                {
                    // throw error if hostName was not a valid ip address
                    throw new SocketException();
                }
            }
            hostEntry = NativeToHostEntry(ptr);
            return hostEntry;
        }

        /// <summary>
        /// The IPAddress.Address long is cast to int and passed by reference, so gethostbyaddr
        /// receives a pointer to the four address bytes, with Marshal.SizeOf(int) as their length.
        /// </summary>
        private static IPHostEntry InternalGetHostByAddress(IPAddress address)
        {
            if (address.AddressFamily == AddressFamily.InterNetworkV6)
                throw new ArgumentException("Unsupported Protocol");

            int ipaddr = (int)address.Address;
            IntPtr ptr = DNSResolveHelper.gethostbyaddr(ref ipaddr, Marshal.SizeOf(typeof(int)), ProtocolFamily.InterNetwork);

            // check for ptr, use IpAddress if ptr is NullPtr
            if (ptr != IntPtr.Zero)
            {
                return NativeToHostEntry(ptr);
            }
            else
            {
                IPHostEntry hostEntry = new IPHostEntry();
                try
                {
                    hostEntry.HostName = address.ToString();
                    hostEntry.Aliases = new string[] { };
                    hostEntry.AddressList = new IPAddress[] { address };
                }
                catch
                {
                    throw new SocketException();
                }
                return hostEntry;
            }
        }

        /// <summary>
        /// Copies the native hostent into the struct and reads only h_name as an ANSI string.
        /// Aliases and AddressList are not filled, and HostName stays unset when h_name is null.
        /// </summary>
        private static IPHostEntry NativeToHostEntry(IntPtr nativePointer)
        {
            DNSResolveHelper.hostent structure = (DNSResolveHelper.hostent)Marshal.PtrToStructure(nativePointer, typeof(DNSResolveHelper.hostent));
            IPHostEntry entry = new IPHostEntry();

            if (structure.h_name != IntPtr.Zero)
            {
                entry.HostName = Marshal.PtrToStringAnsi(structure.h_name);
            }

            return entry;
        }

        /// <param name="ipAddressString">Expects IP address string</param>
        public static string ReverseLookup(string ipAddressString)
        {
            IPAddress ipAddress;
            if (!(IPAddress.TryParse(ipAddressString, out ipAddress)))
            {
                return "";
            }
            return ReverseLookup(ipAddress);
        }

        /// <summary>
        /// The platform is checked before the null argument, so on a non-Windows platform even a
        /// null address throws NotSupportedException.
        /// </summary>
        public static string ReverseLookup(IPAddress address)
        {
            //get DNS with Windows's PtrLookup
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                    break;
                default:
                    throw new NotSupportedException();
            }

            if (address == null)
                throw new ArgumentNullException("address");

            string dnsName = string.Empty;
            string name = IPAddressToDnsName(address);
            IntPtr ppQueryResults = IntPtr.Zero;

            try
            {
                // Queries PTR records for the in-addr.arpa name, bypassing the resolver cache.
                // Only a zero status with a non-null result is read, and the host name comes from
                // the first record.
                if (DnsQuery(ref name, QueryTypes.DNS_TYPE_PTR, QueryOptions.DNS_QUERY_BYPASS_CACHE, 0, ref ppQueryResults, 0) == 0 && !ppQueryResults.Equals(IntPtr.Zero))
                {
                    PtrRecord ptrRecord = (PtrRecord)Marshal.PtrToStructure(ppQueryResults, typeof(PtrRecord));
                    dnsName = Marshal.PtrToStringAuto(ptrRecord.pHostName);
                }
            }
            finally
            {
                // Runs in finally so the record list allocated by DnsQuery is released even when
                // reading the record throws.
                DnsRecordListFree(ppQueryResults, DNS_FREE_TYPE.DnsFreeRecordList);
            }

            return dnsName;
        }

        private static string IPAddressToDnsName(IPAddress ipAddress)
        {
            byte[] ipBytes = ipAddress.GetAddressBytes();
            return string.Format("{0}.{1}.{2}.{3}.in-addr.arpa", ipBytes[3], ipBytes[2], ipBytes[1], ipBytes[0]);
        }

        private enum DNS_FREE_TYPE
        {
            DnsFreeFlatDnsFreeFlatThe = 0,
            DnsFreeRecordList = 1,
            DnsFreeParsedMessageFields = 2
        }

        /// <summary>
        /// Sequential layout matching the native hostent returned by gethostbyname and
        /// gethostbyaddr; only h_name is read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct hostent
        {
            public IntPtr h_name;
            public IntPtr h_aliases;
            public short h_addrtype;
            public short h_length;
            public IntPtr h_addr_list;
        }

        /// <summary>
        /// Mirrors the start of a DNS record returned by DnsQuery, up to the PTR host-name pointer
        /// that ReverseLookup reads.
        /// </summary>
        private struct PtrRecord
        {
            public IntPtr pNext;
            public string pName;
            public short wType;
            public short wDataLength;
            public int flags;
            public int dwTtl;
            public int dwReserved;
            public IntPtr pHostName;
        }

        private enum QueryOptions
        {
            DNS_QUERY_ACCEPT_TRUNCATED_RESPONSE = 1,
            DNS_QUERY_BYPASS_CACHE = 8,
            DNS_QUERY_DONT_RESET_TTL_VALUES = 0x100000,
            DNS_QUERY_NO_HOSTS_FILE = 0x40,
            DNS_QUERY_NO_LOCAL_NAME = 0x20,
            DNS_QUERY_NO_NETBT = 0x80,
            DNS_QUERY_NO_RECURSION = 4,
            DNS_QUERY_NO_WIRE_QUERY = 0x10,
            DNS_QUERY_RESERVED = -16777216,
            DNS_QUERY_RETURN_MESSAGE = 0x200,
            DNS_QUERY_STANDARD = 0,
            DNS_QUERY_TREAT_AS_FQDN = 0x1000,
            DNS_QUERY_USE_TCP_ONLY = 2,
            DNS_QUERY_WIRE_ONLY = 0x100
        }
        private enum QueryTypes
        {
            /// <summary>
            /// Record type 12 is PTR in the DNS standard.
            /// </summary>
            DNS_TYPE_PTR = 12
        }
    }
}
