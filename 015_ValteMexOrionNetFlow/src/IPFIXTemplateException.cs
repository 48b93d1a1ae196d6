using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Raised when an IPFIX data set names a template that cannot be used.
    /// </summary>
    internal class IPFIXTemplateException : Exception
    {
        public readonly ushort TemplateID;

        public IPFIXTemplateException(ushort templateID, string message)
            : base(string.Format("IPFIX template {0}: {1}", templateID, message))
        {
            TemplateID = templateID;
        }
    }
}
