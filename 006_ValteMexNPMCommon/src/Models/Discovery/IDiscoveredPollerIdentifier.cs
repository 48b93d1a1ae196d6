/*
 * Declares the contract that exposes a discovered poller's single read-only string identifier.
 */
namespace ValteMex.NPM.Common.Models.Discovery
{
    public interface IDiscoveredPollerIdentifier
    {
        string Identifier { get; }
    }
}
