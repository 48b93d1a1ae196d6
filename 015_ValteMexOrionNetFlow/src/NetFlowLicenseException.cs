using System;
using ValteMex.NPM.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// A licence refusal of the collector; the message is made when the exception is made.
    /// </summary>
    public class NetFlowLicenseException : LicenseException
    {
        public NetFlowLicenseException(Func<string> message)
            : base(message())
        {
        }
    }
}
