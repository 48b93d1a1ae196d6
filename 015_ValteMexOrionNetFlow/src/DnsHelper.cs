/*
 * Resolves IPv4 addresses and host names to IPHostEntry objects through native Windows calls
 * rather than System.Net.Dns. Forward lookups go through Winsock gethostbyname. Reverse lookups
 * use gethostbyaddr when useNetbios is set, and otherwise a PTR query through DnsQuery_W, falling
 * back to the dotted address when no name is found. NativeToHostEntry copies native hostent
 * results into managed objects. BeginGetIPv4HostEntry queues StartDnsQuery on the thread pool with
 * a DnsHelperAsyncResult, which holds the input, the result and a completion event that
 * EndGetIPv4HostEntry waits on.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    internal static class IntPtrHelper
    {
        /// <summary>
        /// Adds through long so the sum keeps every bit of the pointer in a 64-bit process. Used to
        /// step through native pointer arrays.
        /// </summary>
        internal static IntPtr Add(IntPtr a, int b)
        {
            return (IntPtr)((long)a + b);
        }
    }

    public static class DnsHelper
    {
        #region common GetHostsByAddressImplementation
        /// <summary>
        /// addr is passed by reference as the four bytes of an IPv4 address. The returned hostent
        /// belongs to Winsock and is copied straight away by NativeToHostEntry.
        /// </summary>
        [DllImport("ws2_32.dll", SetLastError = true)]
        static internal extern IntPtr gethostbyaddr([In] ref int addr,
                                                   [In] int len,
                                                   [In] ProtocolFamily type);

        [DllImport("ws2_32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        static internal extern IntPtr gethostbyname([In] string host);

        [DllImport("ws2_32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        static internal extern SocketError getnameinfo(
            [In] byte[] sa,
            [In] int salen,
            [In, Out] StringBuilder host,
            [In] int hostlen,
            [In, Out] StringBuilder serv,
            [In] int servlen,
            [In] int flags);
        #endregion

        #region reverse ptr hack for windows

        private enum QueryTypes
        {
            DNS_TYPE_PTR = 0x000c
        }

        /// <summary>
        /// Win32 DnsQuery flag bits, combined with OR. ReverseLookup passes only
        /// DNS_QUERY_BYPASS_CACHE, so a cached answer is not reused.
        /// </summary>
        private enum QueryOptions
        {
            DNS_QUERY_ACCEPT_TRUNCATED_RESPONSE = unchecked((int)0x00000001),
            DNS_QUERY_BYPASS_CACHE = unchecked((int)0x00000008),
            DNS_QUERY_DONT_RESET_TTL_VALUES = unchecked((int)0x00100000),
            DNS_QUERY_NO_HOSTS_FILE = unchecked((int)0x00000040),
            DNS_QUERY_NO_LOCAL_NAME = unchecked((int)0x00000020),
            DNS_QUERY_NO_NETBT = unchecked((int)0x00000080),
            DNS_QUERY_NO_RECURSION = unchecked((int)0x00000004),
            DNS_QUERY_NO_WIRE_QUERY = unchecked((int)0x00000010),
            DNS_QUERY_RESERVED = unchecked((int)0xff000000),
            DNS_QUERY_RETURN_MESSAGE = unchecked((int)0x00000200),
            DNS_QUERY_STANDARD = unchecked((int)0x00000000),
            DNS_QUERY_TREAT_AS_FQDN = unchecked((int)0x00001000),
            DNS_QUERY_USE_TCP_ONLY = unchecked((int)0x00000002),
            DNS_QUERY_WIRE_ONLY = unchecked((int)0x00000100)
        }

        /// <summary>
        /// Queries pszName for the given record type, stores a pointer to the allocated record list
        /// in ppQueryResults, and returns zero on success.
        /// </summary>
        [DllImport("dnsapi", EntryPoint = "DnsQuery_W", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int DnsQuery
          (
          [MarshalAs(UnmanagedType.VBByRefStr)] ref string pszName,
          QueryTypes wType,
          QueryOptions options,
          int aipServers,
         ref IntPtr ppQueryResults,
          int pReserved
        );

        /// <summary>
        /// Managed view of the start of a DNS_RECORD holding PTR data. Only pHostName, the name the
        /// PTR record points to, is read, and only from the first record in the list.
        /// </summary>
        struct PtrRecord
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

        /// <summary>
        /// Releases the record list that DnsQuery allocated. ReverseLookup calls it from a finally
        /// block.
        /// </summary>
        [DllImport("dnsapi", EntryPoint = "DnsRecordListFree", CharSet = CharSet.Auto, SetLastError = true)]
        static extern void DnsRecordListFree(IntPtr pRecordList, DNS_FREE_TYPE FreeType);

        /// <summary>
        /// Free modes for DnsRecordListFree. DnsFreeRecordList releases a list of records as
        /// returned by DnsQuery.
        /// </summary>
        enum DNS_FREE_TYPE
        {
            DnsFreeFlatDnsFreeFlatThe = 0,
            DnsFreeRecordList = 1,
            DnsFreeParsedMessageFields = 2
        } 
        #endregion

        #region Class DnsHelperAsyncResult
        /// <summary>
        /// Carries one lookup from BeginGetIPv4HostEntry through the thread pool to
        /// EndGetIPv4HostEntry. The constructors fill either Ip or IpOrHostname, leaving
        /// IpOrHostname empty in the address form, and StartDnsQuery branches on which one is set.
        /// IPHostEntry stays null when the lookup throws.
        /// </summary>
        private class DnsHelperAsyncResult : IAsyncResult
        {
            private IPAddress _ip;
            private string _ipOrHostname = string.Empty;
            private IPHostEntry _he;
            /// <summary>
            /// A manual reset event stays signalled once set, so every later wait or IsCompleted
            /// check sees completion.
            /// </summary>
            private readonly ManualResetEvent _completeEvent = new ManualResetEvent(false);
            private object _asyncState;
            private AsyncCallback _callback;
            private bool _completedAsync = false;
            private bool _useNetbios;

            internal DnsHelperAsyncResult(string ipOrHostname, AsyncCallback callback, object asyncState, bool useNetbios)
            {
                _ipOrHostname = ipOrHostname;
                _callback = callback;
                _asyncState = asyncState;
                _useNetbios = useNetbios;
            }

            internal DnsHelperAsyncResult(IPAddress ip, AsyncCallback callback, object asyncState, bool useNetbios)
            {
                _ip = ip;
                _callback = callback;
                _asyncState = asyncState;
                _useNetbios = useNetbios;
            }

            /// <summary>
            /// The event is set before the callback runs. A callback that calls EndGetIPv4HostEntry
            /// therefore returns at once instead of blocking.
            /// </summary>
            internal void SetComplete()
            {
                _completeEvent.Set();

                if (_callback != null)
                    _callback(this);
            }

            internal IPAddress Ip
            {
                set { _ip = value; }
                get { return _ip; }
            }

            internal string IpOrHostname
            {
                set { _ipOrHostname = value; }
                get { return _ipOrHostname; }
            }

            internal IPHostEntry IPHostEntry
            {
                set { _he = value; }
                get { return _he; }
            }

            internal bool UseNetbios
            {
                get { return _useNetbios; }
            }

            #region IAsyncResult members

            public object AsyncState
            {
                get { return _asyncState; }
            }

            public WaitHandle AsyncWaitHandle
            {
                get { return _completeEvent; }
            }

            public bool CompletedSynchronously
            {
                get { return _completedAsync; }
            }

            public bool IsCompleted
            {
                // A zero timeout only polls the state of the event, without blocking.
                get { return _completeEvent.WaitOne(0, false); }
            }
            #endregion
        }
        #endregion

        #region public members

        /// <summary>
        /// Returns at once. The caller either passes the result to EndGetIPv4HostEntry or waits for
        /// the callback.
        /// </summary>
        public static IAsyncResult BeginGetIPv4HostEntry(IPAddress address, AsyncCallback callback, object asyncState, bool useNetbios)
        {
            DnsHelperAsyncResult ar = new DnsHelperAsyncResult(address, callback, asyncState, useNetbios);
            ThreadPool.QueueUserWorkItem(new WaitCallback(StartDnsQuery), ar);
            return ar;
        }

        public static IAsyncResult BeginGetIPv4HostEntry(string hostnameOrIP, AsyncCallback callback, object asyncState, bool useNetbios)
        {
            DnsHelperAsyncResult ar = new DnsHelperAsyncResult(hostnameOrIP, callback, asyncState, useNetbios);
            ThreadPool.QueueUserWorkItem(new WaitCallback(StartDnsQuery), ar);
            return ar;
        }

        /// <summary>
        /// Blocks until the worker has finished. Returns null when the lookup failed, because
        /// StartDnsQuery discards exceptions.
        /// </summary>
        public static IPHostEntry EndGetIPv4HostEntry(IAsyncResult handle)
        {
            var ar = handle as DnsHelperAsyncResult;
            if (ar == null)
                throw new ArgumentException("handle is either null or not a DnsHelperAsyncResult");

            ar.AsyncWaitHandle.WaitOne();

            return ar.IPHostEntry;
        }

        private static void StartDnsQuery(Object context)
        {
            var ar = context as DnsHelperAsyncResult;
            if (ar == null)
                throw new ArgumentException("context is either null or not a DnsHelperAsyncResult");

            // A null Ip means the string constructor was used. When there is no Ip and the string
            // is null or empty, the lookup is skipped and the entry stays null.
            if (ar.Ip == null && !String.IsNullOrEmpty(ar.IpOrHostname))
            {
                try
                {
                    ar.IPHostEntry = GetIPv4HostEntry(ar.IpOrHostname, ar.UseNetbios);
                }
                catch (Exception)
                {
                }
            }
            else if (ar.Ip != null)
            {
                try
                {
                    ar.IPHostEntry = GetIPv4HostEntry(ar.Ip, ar.UseNetbios);
                }
                catch (Exception)
                {
                }
            }

            // Reached after either branch, whether or not the lookup failed, so waiters on the
            // event are released.
            ar.SetComplete();
        }

        public static IPHostEntry GetIPv4HostEntry(IPAddress address, bool useNetbios)
        {
            if (address == null)
                throw new ArgumentNullException("address");

            if (address.AddressFamily != AddressFamily.InterNetwork)
                throw new ArgumentException("Please use Dns.GetHostEntry() for IPv6 addresses.");

            if (address.Equals(IPAddress.Any))
                throw new ArgumentException("address cannot be IPAddress.Any");


            IPHostEntry ipHostEntry;

            if (useNetbios)
            {
                ipHostEntry = InternalGetHostByAddress(address);
            }
            else
            {
                ipHostEntry = new IPHostEntry
                {
                    HostName = ReverseLookup(address),
                    Aliases = new string[0],
                    AddressList = new[] { address }
                };

                if (String.IsNullOrEmpty(ipHostEntry.HostName))
                {
                    ipHostEntry.HostName = address.ToString();
                }
            }

            return ipHostEntry;
        }

        /// <summary>
        /// A string that parses as an address takes the reverse path and honours useNetbios.
        /// Anything else is looked up forward through gethostbyname, whatever useNetbios says.
        /// </summary>
        public static IPHostEntry GetIPv4HostEntry(String hostNameOrAddress, bool useNetbios)
        {
            if (hostNameOrAddress == null)
            {
                throw new ArgumentNullException("hostNameOrAddress");
            }

            IPAddress ip;
            if (IPAddress.TryParse(hostNameOrAddress, out ip))
            {
                return GetIPv4HostEntry(ip, useNetbios);
            }

            return InternalGetHostByName(hostNameOrAddress);
        }
        #endregion

        #region common entry getter code

        /// <summary>
        /// The sequential layout mirrors the Winsock hostent. h_aliases and h_addr_list point to
        /// arrays of pointers that end with a null entry.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct hostent
        {
            public IntPtr h_name;
            public IntPtr h_aliases;
            public Int16 h_addrtype;
            public Int16 h_length;
            public IntPtr h_addr_list;
        }

        private static IPHostEntry InternalGetHostByName(string hostName)
        {
            IPHostEntry ipHostEntry = null;

            // Names longer than 126 characters are rejected before the native call.
            if (hostName.Length > 126)
            {
                throw new ArgumentOutOfRangeException("String hostname too long");
            }

            IntPtr nativePointer = gethostbyname(hostName);

            // When no hostent comes back but the string parses as an address, the result is an
            // entry holding just that address. Otherwise a SocketException carries the last
            // operating system error.
            if (nativePointer == IntPtr.Zero)
            {
                IPAddress ipAddress;
                if (IPAddress.TryParse(hostName, out ipAddress))
                {
                    ipHostEntry = new IPHostEntry { HostName = ipAddress.ToString(), Aliases = new string[0], AddressList = new[] { ipAddress } };
                    return ipHostEntry;
                }

                throw new SocketException();
            }

            ipHostEntry = NativeToHostEntry(nativePointer);

            return ipHostEntry;
        }

        private static IPHostEntry InternalGetHostByAddress(IPAddress address)
        {
            IPHostEntry ipHostEntry = null;

            if (address.AddressFamily == AddressFamily.InterNetworkV6)
                throw new ArgumentException("Unsupported Protocol");

            // The obsolete Address property stores the first address byte lowest. On a
            // little-endian machine the int therefore holds the bytes in network order, as
            // gethostbyaddr expects, and its size of four is the len argument.
            Int32 ip = (Int32)address.Address;
            IntPtr nativePointer = gethostbyaddr(ref ip, Marshal.SizeOf(typeof(int)), ProtocolFamily.InterNetwork);

            if (nativePointer != IntPtr.Zero)
            {
                return NativeToHostEntry(nativePointer);
            }

            // When gethostbyaddr finds no name, the entry uses the dotted address as its host name
            // and the address itself as the only entry in the list.
            if (ipHostEntry == null)
            {
                ipHostEntry = new IPHostEntry();

                try
                {
                    ipHostEntry.HostName = address.ToString();
                    ipHostEntry.Aliases = new string[0];
                    ipHostEntry.AddressList = new[] { address };
                }
                catch
                {
                    throw new SocketException();
                }
            }
            
            return ipHostEntry;
        }


        /// <summary>
        /// Copies the host name, the aliases and the address list from the native hostent.
        /// </summary>
        private static IPHostEntry NativeToHostEntry(IntPtr nativePointer)
        {
            // The hostent is copied field by field into managed memory, and no pointer into it is
            // kept after the method returns.
            hostent hostent = (hostent)Marshal.PtrToStructure(nativePointer, typeof(hostent));

            IPHostEntry ipHostEntry = new IPHostEntry();

            if (hostent.h_name != IntPtr.Zero)
            {
                ipHostEntry.HostName = Marshal.PtrToStringAnsi(hostent.h_name);
            }

            var addresses = new List<IPAddress>();
            IntPtr currentAddress = hostent.h_addr_list;
            // Reads pointers at IntPtr.Size steps until the terminating null pointer. An empty
            // list leaves AddressList empty.
            IntPtr nativeAddress = Marshal.ReadIntPtr(currentAddress);
            while (nativeAddress != IntPtr.Zero)
            {
                // IPv4 only, 4 bytes each: the C library's hostent holds h_length as an int, not a short.
                var bytes = new byte[4];
                Marshal.Copy(nativeAddress, bytes, 0, bytes.Length);
                addresses.Add(new IPAddress(bytes));
                currentAddress = IntPtrHelper.Add(currentAddress, IntPtr.Size);
                nativeAddress = Marshal.ReadIntPtr(currentAddress);
            }
            ipHostEntry.AddressList = addresses.ToArray();

            var aliases = new List<string>();
            // Aliases are walked the same way, with each pointer naming an ANSI string.
            IntPtr currentAlias = hostent.h_aliases;
            IntPtr nativeAlias = Marshal.ReadIntPtr(currentAlias);
            while (nativeAlias != IntPtr.Zero)
            {
                aliases.Add(Marshal.PtrToStringAnsi(nativeAlias));
                currentAlias = IntPtrHelper.Add(currentAlias, IntPtr.Size);
                nativeAlias = Marshal.ReadIntPtr(currentAlias);
            }
            ipHostEntry.Aliases = aliases.ToArray();

            return ipHostEntry;
        }

        #endregion

        #region non-netbios reverse resolution (usefull for windows only)

        /// <summary>
        /// Returns an empty string, instead of throwing, when the text is not an IP address.
        /// </summary>
        public static string ReverseLookup(string ipAddressString)
        {
            IPAddress ip;
            if (IPAddress.TryParse(ipAddressString, out ip))
            {
                return ReverseLookup(ip);
            }
            return "";
        }

        /// <summary>
        /// Resolves Hostname by not using DNS Lookup but by asking Windows.
        /// Windows DNS client has a lot more sources than just DNS.
        /// for example LDNS which is used by Vista and W2008-like stacks supports
        /// - netbios (which is the only thing that we need on pre-vista machines)
        /// - Better activedirectory support
        /// - mdns!
        /// - convert-script execution
        /// - local hosts file
        /// - global hosts file
        /// - sitelocal, linklocal and globallocal scope support
        /// </summary>
        public static string ReverseLookup(IPAddress address)
        {
            // Throws on non-NT platforms and on a null address, in both cases before any DnsQuery
            // call.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                throw new NotSupportedException();
            }
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }
            string result = "";
            // The PTR query goes to the reversed in-addr.arpa name, not to the address itself.
            string queryName = IPAddressToDnsName(address);
            var ppQueryResults = IntPtr.Zero;
            try
            {
                var status = DnsQuery(ref queryName, QueryTypes.DNS_TYPE_PTR, QueryOptions.DNS_QUERY_BYPASS_CACHE, 0, ref ppQueryResults, 0);
                // The list is read only when the status is zero and the list is not null.
                // Otherwise result stays empty.
                if ((status == 0) && !ppQueryResults.Equals(IntPtr.Zero))
                {
                    var pHostName = ((PtrRecord)Marshal.PtrToStructure(ppQueryResults, typeof(PtrRecord))).pHostName;
                    result = Marshal.PtrToStringAuto(pHostName);
                }
            }
            finally
            {
                // Runs whether or not the query succeeded.
                DnsRecordListFree(ppQueryResults, DNS_FREE_TYPE.DnsFreeRecordList);
            }
            return result;
        }

        private static string IPAddressToDnsName(IPAddress ipAddress)
        {
            var nums = ipAddress.GetAddressBytes();
            return $"{nums[3]}.{nums[2]}.{nums[1]}.{nums[0]}.in-addr.arpa";
        }

        #endregion
    }
}
