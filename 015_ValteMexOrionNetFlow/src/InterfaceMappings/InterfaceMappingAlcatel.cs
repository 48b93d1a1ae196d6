using System;

namespace ValteMex.Orion.NetFlow.InterfaceMappings
{
    /// <summary>
    /// Alcatel-Lucent service routers: their flows name the router interface, and the router
    /// interface table (TIMETRA-VRTR-MIB, vRtrIfTable) gives its ifIndex.
    /// </summary>
    internal class InterfaceMappingAlcatel : InterfaceMappingSimpleFlowToSnmp
    {
        public InterfaceMappingAlcatel() : base("1.3.6.1.4.1.6527.3.1.2.3.4.1.63.1", Guid.Empty)
        {
        }
    }
}
