/*
 * Poller-type pattern: identifiers starting with "N." that later contain ".Wmi".
 */
namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledWmiNode : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            get
            {
                return @"^N\..*\.Wmi";
            }
        }
    }
}
