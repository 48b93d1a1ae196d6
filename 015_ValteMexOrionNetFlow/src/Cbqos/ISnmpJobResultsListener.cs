/*
 * Raises result, cancel and failure events, each with job GUID and time, between StartListening
 * and StopListening. Poll jobs notify its endpoint address.
 */
using System;
using ValteMex.Orion.Core.Jobs2;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal interface ISnmpJobResultsListener : IDisposable
    {
        void StartListening();

        void StopListening();

        string GetEndpointAddress();

        event Action<Guid, DateTime, SnmpJobResults> SnmpJobResultsReceived;

        event Action<Guid, DateTime> SnmpJobCanceled;

        event Action<Guid, DateTime, string> SnmpJobFailed;    
    }
}
