/*
 * Declares provider interfaces through which a host exposes the NetFlow object it displays. Each
 * typed provider adds one strongly typed property and inherits INetflowObjectProvider, which
 * offers the same object through the general NetflowObject property and itself extends
 * INodeProvider. Listing INodeProvider again on the typed interfaces adds nothing beyond what they
 * already inherit.
 */
using ValteMex.Netflow.Reporting;
using ValteMex.Orion.NPM.Web;

namespace ValteMex.Netflow.Web
{
    public interface INetflowApplicationProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowApplication NetflowApplication { get; }
    }
    
    public interface INetflowCBQoSProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowCBQoS NetflowCBQoS { get; }
    }
    
    public interface INetflowConversationProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowConversation NetflowConversation { get; }
    }

    public interface INetflowCountryProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowCountry NetflowCountry { get; }
    }
    
    public interface INetflowDomainProvider : INetflowObjectProvider,  INodeProvider
    {
        NetflowDomain NetflowDomain { get; }
    }
    
    public interface INetflowEndpointProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowEndpoint NetflowEndpoint { get; }
    }

    public interface INetflowIPAddressGroupProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowIPAddressGroup NetflowIPAddressGroup { get; }
    }

    public interface INetflowInterfaceProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowInterface NetflowInterface { get; }
    }

    public interface INetflowNodeProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowNode NetflowNode { get; }
    }

    /// <summary>
    /// The typed providers extend this interface, so a host that implements one of them must also
    /// supply this general property. CBQoSResourceHost returns the same object from both
    /// properties.
    /// </summary>
    public interface INetflowObjectProvider : INodeProvider
    {
        NetflowObject NetflowObject { get; }
    }

    public interface INetflowProtocolProvider : INetflowObjectProvider, INodeProvider
    {
        NetflowProtocol NetflowProtocol { get; }
    }

	public interface INetflowTypeOfServiceProvider : INetflowObjectProvider, INodeProvider
    {
        /// <summary>
        /// This property is spelled NetFlowTypeOfService with a capital F, unlike the other typed
        /// properties, so implementers must match that exact name.
        /// </summary>
        NetflowTypeOfService NetFlowTypeOfService { get; }
    }
}
