/*
 * Names four technology poller kinds, numbered implicitly 0 to 3 in declared order.
 */
namespace ValteMex.NPM.Common.Models.Discovery
{
    public enum TechnologyPollerType
    {
        EnergyWise,
        WirelessAP,
        WirelessController,
        FibreChannel
    }
}
