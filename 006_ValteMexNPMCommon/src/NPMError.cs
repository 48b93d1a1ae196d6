using System;
using System.Resources;

namespace ValteMex.NPM.Common
{
    /// <summary>The resource texts the NPM error messages are read from.</summary>
    public static class NPMError
    {
        public static ResourceManager Messages { get; set; }
    }

    /// <summary>The NPM message resources of this assembly.</summary>
    public static class NPMMessages
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("ValteMex.NPM.Common.NPMMessages", typeof(NPMMessages).Assembly);

        public static ResourceManager ResourceManager
        {
            get { return resourceManager; }
        }
    }

    /// <summary>An exception of the business-layer service; its inner exception is the one reported in faults.</summary>
    [Serializable]
    public class NPMServiceException : Exception
    {
        public NPMServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
