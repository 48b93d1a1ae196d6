// Stand-in for the platform's native helpers (Windows CryptoAPI; the maker's platform, not available). There is no
// Windows certificate store here, so no self-signed certificate is made and callers go on without one.
using System;

namespace ValteMex.Orion.Core.Common
{
    public static class UnsafeNativeMethods
    {
        public static bool CreateSelfSignedCertificateAny(string subjectName, bool machineStore, out IntPtr certificateHandle)
        {
            certificateHandle = IntPtr.Zero;
            return false;
        }
    }
}
