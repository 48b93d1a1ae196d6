/*
 * Exception for job scheduler proxy failures, with constructors for a message alone or for a
 * message plus the underlying cause.
 */
using System;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    public class JobSchedulerProxyException : ApplicationException
    {
        public JobSchedulerProxyException(string message): base(message)
        { }

        public JobSchedulerProxyException(string message, Exception innerException): base(message, innerException)
        { }
    }
}
