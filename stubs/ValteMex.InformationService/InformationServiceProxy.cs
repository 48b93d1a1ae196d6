// Stand-in for the platform's information service client ValteMex.InformationService.InformationServiceProxy
// (the platform's query server, not available). The server is not rebuilt: a query goes to the handler
// that the hosting program installs in QueryHandler; with none installed the service is unreachable.
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;

namespace ValteMex.InformationService
{
    public class InformationServiceProxy : IDisposable
    {
        /// <summary>The server side: answers a query with its parameters.</summary>
        public static Func<string, IDictionary<string, object>, DataTable> QueryHandler;

        public InformationServiceProxy()
        {
            State = CommunicationState.Opened;
        }

        public CommunicationState State { get; private set; }

        public DataTable Query(string query, IDictionary<string, object> parameters)
        {
            if (State != CommunicationState.Opened)
                throw new ObjectDisposedException("InformationServiceProxy");
            Func<string, IDictionary<string, object>, DataTable> handler = QueryHandler;
            if (handler == null)
                throw new EndpointNotFoundException("The information service is not reachable.");
            return handler(query, parameters ?? new Dictionary<string, object>());
        }

        public void Close()
        {
            State = CommunicationState.Closed;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
