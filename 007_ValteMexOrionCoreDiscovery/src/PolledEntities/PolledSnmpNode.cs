/*
 * Poller-type pattern: identifiers starting with "N." that later contain ".Snmp".
 */
namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledSnmpNode : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            get
            {
                return @"^N\..*\.Snmp";
            }
        }
    }
}
