// Stand-in for the platform's ValteMex.Orion.Common.SWException (the maker's platform, not available):
// the base of the platform's and the products' exceptions.
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Common
{
    [Serializable]
    public class SWException : Exception
    {
        public SWException()
        {
        }

        public SWException(string message) : base(message)
        {
        }

        public SWException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected SWException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
