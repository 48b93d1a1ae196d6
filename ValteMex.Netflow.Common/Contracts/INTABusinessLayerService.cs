using System.ServiceModel;

namespace ValteMex.Netflow.Contracts
{
    /// <summary>
    /// The collector's business-layer service as the web site calls it over WCF. The web part calls no
    /// operation yet; the service side adds its operations here.
    /// </summary>
    [ServiceContract]
    public interface INTABusinessLayerService
    {
    }
}
