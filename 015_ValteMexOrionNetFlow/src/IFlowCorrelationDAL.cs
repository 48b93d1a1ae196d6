using System;
using System.Collections.Generic;
using System.Data;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Active endpoints and resolved host names, as FlowCorrelationDAL stores them.
    /// </summary>
    internal interface IFlowCorrelationDAL
    {
        void InsertActiveEndpoints(IDataReader reader, bool fireTrigger);
        void UpdateActiveEndpoints(IDataReader reader);
        void UpdateHost(DNSObject dnsObject);
        void InsertHost(DNSObject dnsObject);
        void UpdateHosts(IList<DNSObject> dnsObjects);
        void InsertHosts(IList<DNSObject> dnsObjects);
        void CheckExpired(TimeSpan checkTreshold);
    }
}
